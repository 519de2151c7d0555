/*
 * Slows each velocity axis whose magnitude reaches kp by 1 per frame toward zero. For example,
 * with kp 10 a velocity of (12, 0, 3) becomes (11, 0, 3), and later axes build on earlier changes.
 */
using UnityEngine;

public class truckMaxSpeedControl : MonoBehaviour {
	Rigidbody rbdy;
	/// <summary>
	/// Holds the velocity read this frame, before any slowing.
	/// </summary>
	public Vector3 speedvehicle;
	float xn,yn,zn;
	public float kp=10;
	// Use this for initialization
	void Start () {
		rbdy=gameObject.GetComponent<Rigidbody>();
		
	}
	
	// Update is called once per frame
	void Update () {
		xn=rbdy.velocity.x;
		yn=rbdy.velocity.y;
		zn=rbdy.velocity.z;
		if(rbdy!=null ){
			
			speedvehicle=rbdy.velocity;
			
			if(xn>=kp || xn<=-kp){
				if(xn>0)
					rbdy.velocity= new Vector3(--xn,yn,zn);
				if(xn<0)
					rbdy.velocity= new Vector3(++xn,yn,zn);
			}
			
			if(yn>=kp || yn<=-kp){
				if(yn>0)
					rbdy.velocity= new Vector3(xn,--yn,zn);
				if(yn<0)
					rbdy.velocity= new Vector3(xn,++yn,zn);
			}
			
			if(zn>=kp || zn<=-kp){
				if(zn>0)
					rbdy.velocity= new Vector3(xn,yn,--zn);
				if(zn<0)
					rbdy.velocity= new Vector3(xn,yn,++zn);
			}
			
		}
	}


}
