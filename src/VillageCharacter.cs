/*
 * Turns a villager sprite toward the main camera and drops it onto ground layer 8 at Start. It
 * then pushes the villager with a random force from time to time. While it moves faster than 2
 * units per second, its texture cycles through the anims entries, and when slower it shows entry
 * 0.
 */
using UnityEngine;

public class VillageCharacter : MonoBehaviour {
    Transform cam;
    Material myMat;
    int currentTex;
    public Texture[] anims;
    public float interval = 3.0f;
    float timer;
   
    // Use this for initialization
    void Start () {
    timer = Time.time+interval;
	cam=GameObject.FindWithTag("MainCamera").transform;
	myMat = renderer.material;
	SphereCollider col = GetComponent(typeof(SphereCollider)) as SphereCollider;
	// The center is lifted one collider diameter above the ground hit point.
	float maxy = col.radius*2;
	RaycastHit hit = new RaycastHit();
		LayerMask groundLayer = 1<<8;
		if(Physics.Raycast(transform.position, -Vector3.up, out hit, Mathf.Infinity, groundLayer)) {
			
			Vector3 opoint = hit.point;
			opoint.y = opoint.y+maxy;
			transform.position = opoint;
		}
		
    }
   
    // Update is called once per frame
    void Update () {
        transform.LookAt(cam);
        // After each interval every frame has a 30% chance to push, so pushes come some time after
        // the interval; the timer resets only on a push.
        if(Time.time >= timer && Random.value > 0.7f) {
        	Vector3 direction = new Vector3(Random.Range(-1.0f,1.0f), 0, Random.Range(-1.0f, 1.0f));
        	direction.Normalize();
        	rigidbody.AddForce(direction*Random.Range(500,5000));
			timer = Time.time+interval;
        }
        if(rigidbody.velocity.magnitude > 2) {
        	myMat.mainTexture = anims[currentTex];
        	// After a first pass starting from 0, the walking frames repeat 1, 2, 3, 1; frame 0 is
        	// kept for standing.
        	if(currentTex < 3) {
        		currentTex += 1;
        	} else {
        		currentTex=1;
        	}
        } else {
        	myMat.mainTexture = anims[0];
        }
   }
}
