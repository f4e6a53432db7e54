/*
 * Runs on each spawned section clone. By the clone's name, it switches weather and fog around a
 * world's start and end sections and destroys sections the player has left 100 units behind. The
 * fog and weather flags are weatherControl statics, so each one switches once for all clones.
 */
using UnityEngine;

public class ScenePool : MonoBehaviour {

	Transform player;
	bool weatherOn;
	bool fogOn;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void FixedUpdate () {

		if (this.name == "section1(Clone)" ) {
			// Within 300 units of the start section, items switch to set 1, replacing the 2 that
			// ChangeWorld set.
			if(player.position.z > this.transform.position.z - 300){
				ItemControl.changeSet = 1;
			}
			if(player.position.z > this.transform.position.z - 100 && !weatherControl.fogOn ){
				weatherControl.fogOn = true;
				if(GameplayManager.selectWorld != World.Ores){
					weatherControl.Fog(true);
				}
			}

			// Worlds below 5 start weather 100 units before the start section, and later worlds
			// start it 300 units before.
			if(GameplayManager.selectWorld < 5 ){

				if(player.position.z > this.transform.position.z - 100 && !weatherControl.weatherOn ){
					weatherControl.weatherOn = true;
					weatherControl.Weather(false);
					weatherControl.Weather(true);
				}

			}else{
				if(player.position.z > this.transform.position.z - 300 && !weatherControl.weatherOn ){
					weatherControl.weatherOn = true;
					weatherControl.Weather(false);
					weatherControl.Weather(true);
				}
			}

		}

		if (this.name == "section5(Clone)" ) {
			// Unlike the checks above, this fade repeats on every fixed step once the player is
			// within 200 units.
			if(player.position.z > this.transform.position.z - 200){
				weatherControl.weatherOn = false;
				weatherControl.WeatherFade();
			}
			if(player.position.z > this.transform.position.z - 300 && weatherControl.fogOn ){
				weatherControl.fogOn = false;
				weatherControl.Fog(false);
			}
		}

		if(this.transform.position.z < player.position.z - 100){
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter (Collider obj) {
		// In world 6, obj_08 entering any other section hides it and spawns a section4 prefab in
		// its place.
		if (obj.name == "obj_08" && this.name != "section4(Clone)" && GameplayManager.selectWorld == 6) {
			this.GetComponent<Renderer>().enabled = false;
			this.GetComponent<Collider>().enabled = false;
			Instantiate (Resources.Load ("Worldnew/World6/section4"), this.transform.position, Quaternion.identity);
		}

	}
}
