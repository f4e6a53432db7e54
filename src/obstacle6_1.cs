/*
 * Drops an object from 50 units above its spawn point once it is less than 50 units ahead of the
 * player along z. It turns on gravity and its renderer and tweens down to y = -0.5 in 0.85
 * seconds. After 0.75 seconds it spawns an ice effect 27.5 units below itself and plays its sound.
 * It is destroyed 5 seconds after the drop starts.
 */
using System.Collections; 
using UnityEngine; 
 
public class obstacle6_1 : MonoBehaviour 
{ 
        private Transform player; 
		public GameObject icePaticle;
		private bool shooting; 
         
        void Start () 
        { 
                        player = GameObject.FindWithTag("Player").transform; 


                        transform.position += new Vector3(0,50,0);
                        transform.eulerAngles = new Vector3(0,-15,0);
        } 
		
        void Update () 
        { 
			if (transform.position.z < player.position.z + 50f && shooting==false) { 
					GetComponent<Rigidbody>().useGravity = true; 
					GetComponent<MeshRenderer>().enabled = true;
					Destroy (this.gameObject, 5f); 
					shooting = true;
					iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(transform.position.x,-0.5f,transform.position.z),"time",0.85f,"easetype",iTween.EaseType.easeInCubic));
					StartCoroutine(PlaySFX()); 
			} 
        }
		
		IEnumerator PlaySFX(){
			
			yield return new WaitForSeconds (0.75f); 
			Instantiate(icePaticle,gameObject.transform.position-new Vector3(0,27.5f,0),Quaternion.identity); 
			GetComponent<AudioSource>().Play();
		}
			
			
}
