/*
 * Drives an Animator on this object or a child from one enum value. changeState maps a name string
 * to that value, and every frame Update sets the Animator bool of the same name to true and the
 * other four to false, so exactly one of them stays set. Any Animator parameters must use these
 * exact names.
 */
using UnityEngine;

public class StateButton : MonoBehaviour {
	/// <summary>
	/// Each member name matches an Animator bool parameter and a string accepted by changeState, so
	/// renaming one means renaming all three.
	/// </summary>
	public enum state {Normal,Hide,Press,Disable,Reverse};
	public state CurrentState;
	Animator A;

	// Use this for initialization
	void Start () {
		// GetComponentInChildren checks this GameObject first, then its children, and returns the
		// first Animator found.
		A = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The bools are rewritten every frame rather than only on change, so anything else setting
		// these parameters is overwritten on the next Update.
		if(CurrentState == state.Normal)
		{
			A.SetBool("Normal",true);
			A.SetBool("Hide",false);
			A.SetBool("Press",false);
			A.SetBool("Disable",false);
			A.SetBool("Reverse",false);
		}
		else if(CurrentState == state.Hide)
		{
			A.SetBool("Normal",false);
			A.SetBool("Hide",true);
			A.SetBool("Press",false);
			A.SetBool("Disable",false);
			A.SetBool("Reverse",false);
		}
		else if(CurrentState == state.Press)
		{
			A.SetBool("Normal",false);
			A.SetBool("Hide",false);
			A.SetBool("Press",true);
			A.SetBool("Disable",false);
			A.SetBool("Reverse",false);
		}
		else if(CurrentState == state.Disable)
		{
			A.SetBool("Normal",false);
			A.SetBool("Hide",false);
			A.SetBool("Press",false);
			A.SetBool("Disable",true);
			A.SetBool("Reverse",false);
			// While disabled, this transform is moved to sibling index 3 on every frame, which
			// changes its order among its siblings.
			transform.SetSiblingIndex(3);
		}
		else if (CurrentState == state.Reverse)
		{
			A.SetBool("Normal",false);
			A.SetBool("Hide",false);
			A.SetBool("Press",false);
			A.SetBool("Disable",false);
			A.SetBool("Reverse",true);
		}
	}

	/// <summary>
	/// Matching is exact and case-sensitive; an unknown name leaves CurrentState as it was.
	/// </summary>
	public void changeState(string statename)
	{
		if(statename == "Normal")
			CurrentState = state.Normal;
		else if(statename == "Hide")
			CurrentState = state.Hide;
		else if (statename == "Press")
			CurrentState = state.Press;
		else if (statename == "Disable")
			CurrentState = state.Disable;
		else if (statename == "Reverse")
			CurrentState = state.Reverse;
		
	}
}
