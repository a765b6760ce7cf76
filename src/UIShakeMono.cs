/*
 * Jitters a transform around its position for a set time. StartShake records the position and
 * enables the component. Update then moves it randomly each frame until the time runs out, and
 * finally restores the position and disables itself.
 */
using UnityEngine;

public class UIShakeMono : MonoBehaviour {
	
	
	/// <summary>
	/// x方向偏移量
	/// </summary>
	public float  shakex = 4;
	/// <summary>
	/// y方向偏移量
	/// </summary>
	public float  shakey = 4;
	/// <summary>
	/// 震动时间
	/// </summary>
	public float  ShakeTime = 10;
	/// <summary>
	/// The shake number.
	/// </summary>
	public int ShakeMax=40;
	
	private Vector3 startPos;
	
	public void StartShake(float time)
	{
		Debug.Log("in");
		ShakeTime=time;	
		// startPos is only set here, so Update relies on StartShake having run first.
		startPos = transform.localPosition;
		this.enabled = true;	
	}
	
	void Update ()
	{	
		
		// Each frame takes a new random offset within plus or minus shakex and shakey of the start
		// position.
		transform.localPosition = startPos  +  new Vector3(Random.Range(-shakex, shakex) , Random.Range(-shakey, shakey) , 0);
		
		ShakeTime -= Time.deltaTime;
		if (ShakeTime <= 0)
		{
			transform.localPosition = startPos;
			this.enabled = false;
		}
		
	}
	
	
	
}
