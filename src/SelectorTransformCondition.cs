/*
 * Filters targetSelector.results by one local transform component at a time. Each context-menu
 * method reads position, Euler rotation or scale on one axis. It then removes every result for
 * which CompareFloat(value, targetValue, flag) is false. All nine methods share targetValue and
 * flag, so set those once and run the method for the wanted axis.
 */
using UnityEngine;
using UnityEngine.UI;
using ExtensityMethodLibrary;

public class SelectorTransformCondition : SelectorCondition {
    
    public float targetValue = 0;
    /// <summary>
    /// A flag of 0 keeps values equal to targetValue, 1 keeps values above it, and -1 keeps values
    /// below it. Any other number keeps nothing.
    /// </summary>
    public int flag = 0;

    void Start () {
    
    }
	
	void Update () {
	
    }
	
	[ContextMenu("CullTranformLocalPositionX")]    
	public void CullTranformLocalPositionX(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			if(!CompareFloat( targetSelector.results[i].transform.localPosition.x,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				// Stepping back makes the element shifted into slot i get checked on the next
				// pass.
				i--;
			}
		
		}
    }
    
    [ContextMenu("CullTranformLocalPositionY")]
    public void CullTranformLocalPositionY(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			if(!CompareFloat( targetSelector.results[i].transform.localPosition.y,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				i--;
			}
		
		}
    }
    
    [ContextMenu("CullTranformLocalPositionZ")]
    public void CullTranformLocalPositionZ(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			if(!CompareFloat( targetSelector.results[i].transform.localPosition.z,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				i--;
			}
		
		}
    }
    
    [ContextMenu("CullTranformLocalRotationX")]
    public void CullTranformLocalRotationX(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			// Unity reports the local euler angles in the range 0 to 360. A target of -90 with flag 0
			// therefore matches nothing; 270 would be needed.
			if(!CompareFloat( targetSelector.results[i].transform.localEulerAngles.x,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				i--;
			}
		
		}
    }
    
    [ContextMenu("CullTranformLocalRotationY")]
    public void CullTranformLocalRotationY(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			// The Y angle is also reported in 0 to 360, so flag -1 with a target of 0 removes
			// every result.
			if(!CompareFloat( targetSelector.results[i].transform.localEulerAngles.y,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				i--;
			}
		
		}
    }
        
    [ContextMenu("CullTranformLocalRotationZ")]
    public void CullTranformLocalRotationZ(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			if(!CompareFloat( targetSelector.results[i].transform.localEulerAngles.z,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				i--;
			}
		
		}
    }
    
    [ContextMenu("CullTranformLocalScaleX")]
    public void CullTranformLocalScaleX(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			// A mirrored axis has negative scale, so flag 1 with a target of 0 removes mirrored
			// objects.
			if(!CompareFloat( targetSelector.results[i].transform.localScale.x,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				i--;
			}
		
		}
    }
    
    [ContextMenu("CullTranformLocalScaleY")]
    public void CullTranformLocalScaleY(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			if(!CompareFloat( targetSelector.results[i].transform.localScale.y,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				i--;
			}
		
		}
    }
    
    [ContextMenu("CullTranformLocalScaleZ")]
    public void CullTranformLocalScaleZ(){
		for (int i = 0; i < targetSelector.results.Count; i++) {
			if(!CompareFloat( targetSelector.results[i].transform.localScale.z,targetValue,flag ))
			{
				targetSelector.results.RemoveAt(i);
				i--;
			}
		}
    }
    
    /// <summary>
    /// The comparison is exact. With flag 0, a position computed as 0.30000001 does not equal a
    /// target of 0.3. With flags 1 and -1, a value equal to the target fails both tests.
    /// </summary>
    public bool CompareFloat(float a,float b,int flag)
    {
    	var result = false;
		if(flag == 0 )
		{
			if(a == b)
			{
				result = true;
			}
		}
		else if(flag == 1)
		{
			if(a > b)
			{
				result = true;
			}
		}
		else if(flag == -1)
		{   
			if(a < b)
			{
				result = true;
			}
		}
		return result;
    }
}
