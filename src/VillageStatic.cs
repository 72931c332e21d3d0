using UnityEngine;

/// <summary>
/// Billboard for static scenery snapped onto the ground.
/// </summary>
public class VillageStatic : MonoBehaviour {
    Transform cam;
   
    // Use this for initialization
    void Start () {
		cam=GameObject.FindWithTag("MainCamera").transform;
		BoxCollider col = GetComponent(typeof(BoxCollider)) as BoxCollider;
		// Lifts by the full collider height above the ground hit.
		float maxy = col.size.y;
		RaycastHit hit = new RaycastHit();
		LayerMask groundLayer = 1<<8;
		if(Physics.Raycast(transform.position, -Vector3.up, out hit, Mathf.Infinity, groundLayer)) {
			
			Vector3 opoint = hit.point;
			opoint.y = opoint.y+maxy;
			transform.position = opoint;
			// The collider is removed only after a successful ground hit.
			Destroy(col);	// collider not needed
		}
    }
   
    // Update is called once per frame
    void Update () {
        transform.LookAt(cam.transform);
    }
}
