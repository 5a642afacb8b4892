/// <summary>
/// Declares no fields or methods, so it holds no state and does nothing.
/// </summary>
public class StartUp {
}
