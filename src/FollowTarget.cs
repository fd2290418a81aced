/*
 * Each frame, moves this object a fixed fraction of the way toward the target's x and y, keeping
 * its own z; it does nothing while target is unset.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public static FollowTarget instance;
	public static FollowTarget In{
		get{
			return instance;
		}
	}

	private Vector3 velocity = Vector3.zero;
	public Transform target;
	public float smoothTime = 0.15F;

	void Awake(){
		instance = this;
	}

	void Start () {
	
	}
	
	void Update () {
		if (target == null)
		{
			return;
		}

		Vector3 targetPosition = target.position;
		targetPosition.z = transform.position.z;
		// With smoothTime 0.15 each frame closes 15% of the remaining gap, so a 10-unit gap
		// becomes 8.5, then about 7.2.
		transform.position = Vector3.Lerp (transform.position, targetPosition, smoothTime);
	}
    void LateUpdate()
    {
    }
}
