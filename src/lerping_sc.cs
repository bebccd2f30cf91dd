using UnityEngine;

public class lerping_sc : MonoBehaviour {
    public float speed;

    public Vector3 InitialPosition;

	// Use this for initialization
	void Start () {
	
        InitialPosition.x = transform.position.x;
        InitialPosition.y = transform.position.y;


	}
	
	// Update is called once per frame
	void Update () {

        // Moves at most speed per frame, not scaled by time, toward x = Screen.width / 2 (integer
        // division); the Vector2 target gives z = 0.
        transform.position = Vector3.MoveTowards(transform.position, new Vector2((Screen.width / 2), transform.position.y), speed);
	
	}
}
