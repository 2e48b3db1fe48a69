using UnityEngine;

public class ChipMove : MonoBehaviour {
	private float speed;
	private Vector2 _direction;
	private bool isReady;
	private Vector2 _destination;

	void Awake () {
		speed = 15;
		isReady = false;
	}

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// The destination is the absolute point to move to; the chip stays still until this call
	/// sets isReady.
	/// </summary>
	public void SetImageAndDirection (Sprite imgChipMove, Vector2 destination) {
		this.GetComponent<SpriteRenderer>().sprite = imgChipMove;
		_destination = destination;
		isReady = true;
	}

	// Update is called once per frame
	void Update () {
		if (isReady) {
			transform.position = Vector3.MoveTowards (transform.position, _destination, speed * Time.deltaTime);
			// MoveTowards lands exactly on the target once in reach, so exact equality ends the
			// move; z is ignored.
			if (transform.position.x == _destination.x && transform.position.y == _destination.y) {
				Destroy (this.gameObject);
			} 
		}
	}
}
