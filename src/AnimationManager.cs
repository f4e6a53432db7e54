/*
 * Picks the size-specific idle, attack and standby clip names from GameData.CurrentPet and
 * publishes them as statics for other scripts such as StartCam. It then starts the hero on the
 * standby clip. In FixedUpdate it switches the pet between its speed and idle clips as
 * PlayerStatus.blastTime rises above zero or falls back to it.
 */
using UnityEngine;
using JsonFx.Json;
using UnityEngine.UI;
public class AnimationManager : MonoBehaviour
{

    Transform player, pet;
    public static string atkAnimaton;
    public static string idleAnimaton;
    public static string postAnimaton;
    bool blast = false;
    void Start()
    {
        player = GameObject.FindWithTag("hero").transform;
        pet = GameObject.FindWithTag("pet").transform;
        // Pet ids outside the three lists leave the three static clip names unchanged.
        if (GameData.CurrentPet == 2 || GameData.CurrentPet == 1 || GameData.CurrentPet == 5)
        {
            idleAnimaton = "idle_S";
            atkAnimaton = "Post_ATK_S";
            postAnimaton = "Post_STD_S";
        }

        if (GameData.CurrentPet == 3 || GameData.CurrentPet == 8 || GameData.CurrentPet == 10 || GameData.CurrentPet == 11 || GameData.CurrentPet == 12 || GameData.CurrentPet == 13)
        {
            idleAnimaton = "idle_M";
            atkAnimaton = "Post_ATK_M";
            postAnimaton = "Post_STD_M";
        }
        if (GameData.CurrentPet == 0 || GameData.CurrentPet == 4 || GameData.CurrentPet == 6 || GameData.CurrentPet == 7 || GameData.CurrentPet == 9)
        {
            idleAnimaton = "idle_L";
            atkAnimaton = "Post_ATK_L";
            postAnimaton = "Post_STD_L";
        }
        pet.GetComponent<Animation>()["speed"].speed = 0.8f;
        player.GetComponent<Animation>().CrossFade(postAnimaton);
        if (GameData.CurrentPilot == 1)
        {
            player.GetComponent<Animation>()[atkAnimaton].speed *= 1.85f;
        }
    }
    void FixedUpdate()
    {
        // blast remembers the last state, so each CrossFade fires once per crossing of zero rather
        // than on every physics step.
        if(blast==false&&PlayerStatus.blastTime > 0)
        {
            blast = true;
            PlayerStatus.pet.GetComponent<Animation>().CrossFade("speed");
        }else if(blast == true && PlayerStatus.blastTime <= 0)
        {
            blast = false;
            PlayerStatus.pet.GetComponent<Animation>().CrossFade("idle");
        }
    }
}
