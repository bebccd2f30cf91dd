/*
 * Pulses the object's scale every frame between 0.8 and 1.2 times maxScale, using the sine of an
 * angle that advances 5 degrees per frame.
 */
using UnityEngine;

public class rotate_sc : MonoBehaviour {

	public float maxScale;
	float angle;
	void Update () {
		angle +=5f;
		if (angle > 180)
				angle = angle % 180;
		float change = Mathf.Sin (angle * Mathf.Deg2Rad) * 0.4f;
		transform.localScale = new Vector3((change + 0.8f) * maxScale,(change + 0.8f) * maxScale,(change + 0.8f) * maxScale);
	}
}
