/*
 * Lays out a staggered grid of sequin instances between two corner transforms and lets a
 * touch-driven trigger flip them. OnPress, Tocca and FinisciTratto set the target that Update and
 * FinisciTrattoCoroutine move myTrans toward. OnTriggerEnter and OnTriggerExit keep the overlapped
 * sequins in listaSequinToccati, and FixedUpdate flips them up or down from the trigger's vertical
 * motion. Each flip arms a delayed vibration, while the accelerometer separately drives a
 * reflection sprite. OnPress must start each stroke so the tracked positions begin together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sequin : MonoBehaviour {

	public GameObject prefabSequin;

		public List <Transform> listaSequinToccati;
		public Transform direzioneOrientatoInBasso;
		public Transform direzioneOrientatoInAlto;


		public Transform myTrans;

		[Header("References")]
		public Transform angoloAltoSx;
		public Transform angoloBassoDx;
		int numeroSequin;

		GameObject[] listaSequin;

		public float sogliaY = 0.2f;
		public float dampingRotazione = 10f;
		public float velocitaFinisciTratto = 10f;
		public float velocitaLerp = 10f;
		public float raggioSequin = 0.15f;

		// Misura della fascia in cui la posizione effettiva viene mostrata dalla posizione target assoluta.
		// La posizione effettiva recupera a poco a poco quando eccede questa fascia.
		public float diametroTrigger = 0.4f;


		public float gapTraRighe;

		public float distanzaTraFili;

		public Transform containerSequin;

		public Color colore;

		public Color[] coloriCausali;

		public Material materialeSequin;

		Vector3 oldPosizioneTocco;

		public AudioClip suonoSequin;

		float altezzaRiflesso;
		[Header("Riflesso")]
		public Transform riflesso;
		Vector3 accelerazione;
		public SpriteRenderer riflessoSprite;
		float trasparenzaRiflesso;


		public void Start () {
			Genera ();
		}

		[ContextMenu("Rigenera!")]
		public void Rigenera () {
			Cancella ();
			Genera ();
		}

		public void Genera () {

			colore = coloriCausali [Random.Range (0, coloriCausali.Length)];

			Camera.main.backgroundColor = colore;
			materialeSequin.color = colore;


			numeroSequin = 0;

			// Counting pass: it repeats the bounds and steps of the fill loop below so the array
			// fits exactly; with y from 5 down to -5 and gapTraRighe 1 there are ten rows, y = 5
			// to -4. Both steps must be positive or the loops never end.
			for (float y = angoloAltoSx.position.y; y > angoloBassoDx.position.y; y -= gapTraRighe ) {
				for (float x =  angoloAltoSx.position.x; x < angoloBassoDx.position.x; x +=  distanzaTraFili + raggioSequin) {
					numeroSequin++;
				}
			}

			Debug.Log (numeroSequin);
			listaSequin = new GameObject[numeroSequin];

			int nSequin = 0;
			int dispari = 0;

			for (float y = angoloAltoSx.position.y; y> angoloBassoDx.position.y; y -= gapTraRighe ) {
				for (float x =  angoloAltoSx.position.x; x < angoloBassoDx.position.x; x +=  distanzaTraFili + raggioSequin) {
					// Odd rows shift right by raggioSequin to stagger the grid, and every sequin
					// spawns facing up.
					listaSequin [nSequin] = Instantiate (prefabSequin, new Vector3 ((x + (dispari % 2 != 0 ? raggioSequin : 0)), y, containerSequin.position.z + dispari*0.01f), direzioneOrientatoInAlto.rotation);
					Transform ss = listaSequin [nSequin].transform;
					ss.SetParent (containerSequin);
					// Depth is then taken from the row height by CoordinataZ, replacing the z
					// given at instantiation.
					ss.position = new Vector3 (ss.position.x, ss.position.y, CoordinataZ (ss));
					// The template is deactivated at the end of Genera, so on a later Rigenera the
					// clones start inactive and need this call.
					listaSequin [nSequin].SetActive (true);
					nSequin++;
				}
				dispari++;
			}

			Debug.Log (nSequin);
			prefabSequin.SetActive (false);
		}

		void Update () {

			accelerazione = Vector3.Lerp (accelerazione, Input.acceleration, Time.deltaTime * 3);

			trasparenzaRiflesso = Input.acceleration.x;
			trasparenzaRiflesso = Mathf.Abs (trasparenzaRiflesso);
			// Alpha is 0.1 with the device level on x and falls to 0 at |x| = 1.
			trasparenzaRiflesso = (1 - trasparenzaRiflesso) * 0.1f;
			riflessoSprite.color = new Color (1f, 1f, 1f, trasparenzaRiflesso);

			altezzaRiflesso = accelerazione.y * 10;
			riflesso.position = new Vector3 (0, altezzaRiflesso, 2.45f);

			if (isTouching)  {
				MuoviTrigger ();
			}
			// The pulse fires sogliaVibra seconds after the flip that armed it; further flips
			// before then add no extra pulse.
			if (vibra) {
				timerVibra += Time.deltaTime;
				if (timerVibra > sogliaVibra) {
					Singleton<Controller>.Instance.Vibra (8);
					vibra = false;
					timerVibra = 0;
				}
			}
		}

		void MuoviTrigger () {
			// Near the target the trigger eases in; farther away it steps exactly diametroTrigger
			// per frame, so a target 2 units off with diametroTrigger 0.4 takes five steps before
			// easing.
			if (Vector3.Distance(myTrans.position,wantedPos) < diametroTrigger) {
				myTrans.position = Vector3.Lerp (myTrans.position, wantedPos, Time.deltaTime * velocitaLerp);
			} else {
				myTrans.position = myTrans.position + ((wantedPos - myTrans.position).normalized * diametroTrigger);
			}
		}

		public float sogliaVibra;
		Vector3 oldTransPosition;
		bool isTouching;
		Vector3 wantedPos;

		bool vibra;

		float timerVibra;

		void FixedUpdate () {
			if (myTrans.position != oldTransPosition) {

				Vector3 deltaDirezione = myTrans.position - oldTransPosition;

				// Only mostly vertical moves larger than sogliaY since the last fixed step flip
				// sequins: a delta of (0.1, 0.3) with sogliaY 0.2 turns them up (1), while (0.3,
				// 0.25) flips nothing.
				if (Mathf.Abs(deltaDirezione.y) > sogliaY && Mathf.Abs(deltaDirezione.y) > Mathf.Abs(deltaDirezione.x)) {

					int direzione = deltaDirezione.y > 0 ? 1 : 0;

					foreach (Transform s in listaSequinToccati) {
						OrientaSequin (s, direzione);
					}
				}

				oldTransPosition = myTrans.position;
			}
		}


		float CoordinataZ (Transform trans, bool invertita = false) {

			// yPerc is the height mapped by GarvedexFramework.Map from the corner range to 0..1;
			// the normal case interpolates from the top corner's z to the bottom corner's, the
			// inverted case the reverse plus 3.
			float yPerc = GarvedexFramework.Map(trans.position.y, angoloBassoDx.position.y, angoloAltoSx.position.y, 0f, 1f);
			float z = Mathf.Lerp (angoloAltoSx.position.z, angoloBassoDx.position.z, yPerc);

			if (invertita) {
				z = Mathf.Lerp (angoloBassoDx.position.z, angoloAltoSx.position.z, yPerc);
				z += 3;
			}

			return z;
		}

		public void Cancella () {
			if (containerSequin.childCount > 0) {
				// Children are removed from the last index down, so DestroyImmediate shrinking the
				// child list never skips one.
				for (int nSequin = containerSequin.childCount - 1; nSequin >= 0; nSequin--) {
					Transform s = containerSequin.GetChild(nSequin);
					DestroyImmediate (s.gameObject);
				}
			}
		}

		public void OnPress (Tocco tocco) {
			myTrans.position =  GarvedexFramework.AzzeraAsse(tocco.posizioneWorld, Asse.z);
			// Resetting oldTransPosition with myTrans keeps FixedUpdate from reading the jump from
			// the previous stroke as a swipe.
			oldTransPosition = GarvedexFramework.AzzeraAsse(tocco.posizioneWorld, Asse.z);
			wantedPos = GarvedexFramework.AzzeraAsse(tocco.posizioneWorld, Asse.z);
			isTouching = true;
		}

		public void Tocca (Tocco tocco) {
			wantedPos = GarvedexFramework.AzzeraAsse(tocco.posizioneWorld, Asse.z);
		}

		public void FinisciTratto (Tocco tocco) {
			isTouching = false;
			StartCoroutine (FinisciTrattoCoroutine (tocco.posizioneWorld));
		}

		IEnumerator FinisciTrattoCoroutine (Vector3 pos) {
			float distance = 1000;
			// After release the trigger keeps travelling toward the release point, flipping what
			// it crosses, until it is within 1 unit on x and y or a new press takes it.
			while (distance > 1f && !isTouching) {
				distance = Vector3.Distance (GarvedexFramework.AzzeraAsse(myTrans.position, Asse.z), GarvedexFramework.AzzeraAsse(pos, Asse.z));
				if (Vector3.Distance(myTrans.position,pos) < diametroTrigger) {
					myTrans.position = Vector3.Lerp (myTrans.position, pos, Time.deltaTime * velocitaFinisciTratto);
				} else {
					myTrans.position = myTrans.position + ((pos - myTrans.position).normalized * diametroTrigger);
				}
				yield return null;
			}
		}

		void OnTriggerEnter (Collider other) {
			// Membership checks keep each collider in the list at most once.
			if (!listaSequinToccati.Contains (other.transform)) {
				listaSequinToccati.Add (other.transform);
			}
		}

		void OnTriggerExit (Collider other) {
			if (listaSequinToccati.Contains (other.transform)) {
				listaSequinToccati.Remove (other.transform);
			}
		}

		public void OrientaSequin (Transform sequin, int direzione) {
			int direzioneFrom = 0;

			// A local x angle strictly between 80 and 100 counts as already facing up (1);
			// anything else counts as down (0).
			if (sequin.localEulerAngles.x > 80) {
				if (sequin.localEulerAngles.x < 100) {
					direzioneFrom = 1;
				}
			}



			if (direzione == direzioneFrom) {
				return;
			}

			vibra = true;

			// Cancelling running tweens lets a quick reversal override a flip still in progress.
			LeanTween.cancel (sequin.gameObject);
			LeanTween.rotateX (sequin.gameObject, direzione != 0 ? 90 : -90, 0.1f);
			LeanTween.moveZ (sequin.gameObject, CoordinataZ (sequin, direzione != 0), 0.15f);

		}
	}
