// Replacement of NativeShare (share-sheet plugin), written from the calls src/ makes: AddFile, SetSubject, SetText, Share, which hands them to the phone stand-in.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    readonly List<string> files = new List<string>();
    string subject = "", text = "";

    public NativeShare AddFile(string filePath) { files.Add(filePath); return this; }
    public NativeShare SetSubject(string subject) { this.subject = subject; return this; }
    public NativeShare SetText(string text) { this.text = text; return this; }

    // The phone records Args = { string[] files, subject, text }.
    public void Share() { Host.RecordPhoneCall("NativeShare", "Share", files.ToArray(), subject, text); }
}
