/*
 * Pushes a set of rigidbodies in random directions on the x-y plane, after one of the SetRigidbody
 * overloads fills the array.
 */
using UnityEngine;

public class Shake : MonoBehaviour {

		public Rigidbody[] rigid;

		public float tempoShake = 0.5f;

		public float potenzaShake = 10;

		public void Scuoti () {
			for (int i = 0; i < rigid.Length; i++) {
				// Each axis is random in [-1, 1] scaled by potenzaShake, so speeds reach up to
				// about 1.41 times potenzaShake.
				rigid[i].velocity = new Vector3 (Random.Range(-1f,1f), Random.Range (-1f,1f), 0) * potenzaShake;
			}
		}

		public void SetRigidbody (Rigidbody[] myRigid) {
			rigid = new Rigidbody[myRigid.Length];
			rigid = myRigid;
		}

		public void SetRigidbody (GameObject[] oggetti) {
			rigid = new Rigidbody[oggetti.Length];
			for (int i = 0; i < oggetti.Length; i++) {
				rigid[i] = oggetti[i].GetComponent<Rigidbody>();
			}
		}
}
