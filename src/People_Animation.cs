using UnityEngine;

/// <summary>
/// Thin wrappers so other components or animation events can start the named clips on this object's
/// Animation.
/// </summary>
public class People_Animation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void R_Girl_Animation()
	{
		animation.Play ("People_R_Girl_Animation");
	}

	public void L_Girl_Animation()
	{
		animation.Play ("People_L_Girl_Animation");
	}

	public void R_Boy_Animation()
	{
		animation.Play ("People_R_Boy_Animation");		
	}

	public void L_Boy_Animation()
	{
		animation.Play ("People_L_Boy_Animation");		
	}
}
