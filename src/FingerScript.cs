using UnityEngine;

public class FingerScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// A finger touch also reaches Input as a mouse press, so each tap is counted once: by its
		// touches when there are any, by the mouse otherwise.
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);
				if (touch.phase == TouchPhase.Began) {
					SendMessage ("OnFingerNoHitTouch", touch);
					AddTouchParticle (touch.position);
				}
			}
		}
		else if (Input.GetMouseButtonDown (0)) {
			SendMessage ("OnFingerNoHit", (Vector2)Input.mousePosition);
			AddTouchParticle (Input.mousePosition);
		}

	}

	void AddTouchParticle(Vector3 screenPosition)
	{
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint (screenPosition);
		GameObject ObjParticle = Instantiate (Resources.Load ("prefabs/touch"), worldPosition, Quaternion.identity) as GameObject;
		GetComponent<GameHelper> ().HitparticleList.Add (ObjParticle);
	}

}
