/*
 * Sends gameplay analytics through a client created in Start and stored in a static field. It
 * sends one PlayerData event with run settings, device and pet/pilot details, then from Update a
 * Result event when the player dies and a per-world Hit event at the start of each hit. Death is
 * reported once per component, because onetime is never set back; hits are reported again after
 * any frame in which isHit is false. TrackAds and TrackBuy are public entry points that send their
 * own events.
 */
using System.Collections.Generic;
using UnityEngine;

public class trackGameplay : MonoBehaviour
{

    /// <summary>
    /// Shared by every instance; each Start replaces it with a new client.
    /// </summary>
    public static Infinario.Infinario infinario;
    public bool isPlayAd;
    public bool isBuy;

    string difficult, control, pet, pilot;

    bool onetime = true;
    bool hitOnetime = true;

    void Start()
    {
        infinario = new Infinario.Infinario("YOUR_INFINARIO_PROJECT_TOKEN");

        if (UserData.diff == 1) { difficult = "easy"; }
        if (UserData.diff == 2) { difficult = "normal"; }
        if (UserData.diff == 3) { difficult = "hard"; }

        if (PlayerControl.isDragControl == 0) { control = "Drag"; }
        else if (PlayerControl.isDragControl == 1) { control = "tap"; }
        else if (PlayerControl.isDragControl == 2) { control = "joy"; }

        // The numeric diff and isDragControl values are sent, while the pet and pilot are looked
        // up by their current indexes, so those indexes must lie within the GameData and pilotdata
        // arrays.
        infinario.Track("PlayerData", new Dictionary<string, object>() {
			{ "Stagelevel", GameplayManager.selectWorld }, 
			{ "Difficult", UserData.diff }, 
			{ "Control",  PlayerControl.isDragControl },
            { "Pet",  GameData.Pet[GameData.CurrentPet] },
            { "Pilot",  GameData.Pilot[GameData.CurrentPilot] },
            { "PilotLevel",  UserData.pilotdata[GameData.CurrentPilot].m_levelpilot },
            { "OS",  SystemInfo.operatingSystem },
            { "Device",  SystemInfo.deviceModel },
            
		});
    }

    void Update()
    {
        // onetime stays false after the first report, so later frames with isDie still set send
        // nothing.
        if (PlayerStatus.isDie && onetime)
        {

            infinario.Track("Result", new Dictionary<string, object>() {
			    { "Coins", PlayerStatus.coin }, 
			    { "Distance", SceneControl.distance },
                { "Score", PlayerStatus.score},
                { "Key",  GameData.key },

            });

            onetime = false;
        }

        if (PlayerStatus.isHit)
        {
            // hitOnetime lets each hit be tracked once; a frame without a hit re-arms it.
            if (hitOnetime)
            {
                hitOnetime = false;
                // Each world adds a fixed offset to the in-world distance, and the offset grows
                // with the world number: a hit at 500 in world 3 is logged as 5000.
                if (GameplayManager.selectWorld == 1)
                {
                    infinario.Track("Hit-world1", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance },
            
		            });
                }

                if (GameplayManager.selectWorld == 2)
                {
                    infinario.Track("Hit-world2", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 2100 },
            
		            });

                }

                if (GameplayManager.selectWorld == 3)
                {
                    infinario.Track("Hit-world3", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 4500 },
			
		            });
                }

                if (GameplayManager.selectWorld == 4)
                {
                    infinario.Track("Hit-world4", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 7200 },
			
		            });
                }

                if (GameplayManager.selectWorld == 5)
                {
                    infinario.Track("Hit-world5", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 10200 },
			
		            });
                }

                if (GameplayManager.selectWorld == 6)
                {
                    infinario.Track("Hit-world6", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 13500 },
			
		            });
                }

                if (GameplayManager.selectWorld == 7)
                {
                    infinario.Track("Hit-world7", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 17400 },
			
		            });
                }

                if (GameplayManager.selectWorld == 8)
                {
                    infinario.Track("Hit-world8", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 21600 },
			
		            });
                }

                if (GameplayManager.selectWorld == 9)
                {
                    infinario.Track("Hit-world9", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 26100 },
			
		            });
                }

                // The tenth event compares selectWorld with World.Ores instead of a literal and
                // uses offset 28200; a selectWorld value that matches none of these checks sends
                // no hit event.
                if (GameplayManager.selectWorld == World.Ores)
                {
                    infinario.Track("Hit-world10", new Dictionary<string, object>() {
			        { "Difficult", UserData.diff }, 
                    { "Distance",  SceneControl.distance + 28200 },
			
		            });
                }
            }
        }

        else
        {
            hitOnetime = true;
        }
    }

    /// <summary>
    /// Reuses the Result event name but sends only the PlayAds flag, after copying it into the
    /// public isPlayAd field.
    /// </summary>
    public void TrackAds(bool isPlayAds)
    {
        isPlayAd = isPlayAds;
        infinario.Track("Result", new Dictionary<string, object>() {
			{ "PlayAds", isPlayAd }, 
		});
    }

    /// <summary>
    /// Records a single flag event each time it is called, and keeps no state.
    /// </summary>
    public void TrackBuy()
    {
        infinario.Track("buy page", new Dictionary<string, object>() {
			{ "visited buy page", true }, 
		});
    }

}
