/*
 * On entering the trigger, this ignores trigger colliders and objects outside targetLayer. If the
 * collider or one of its parents has a Rigidbody, it makes the cubemap the scene's custom
 * reflection.
 */
using ExtensityMethodLibrary;
using UnityEngine;

public class ReflectionCubeMapTrigger : MonoBehaviour {
    public Cubemap reflectionSource ;
    public LayerMask targetLayer;
    private void OnTriggerEnter(Collider other)
    {
        if (other.isTrigger || !other.gameObject.IsInLayerMask(targetLayer))
        {
            return;
        }
        if (other.GetComponentInParent<Rigidbody>() != null)
        {
            RenderSettings.customReflection = reflectionSource;
        }
       
    }
}
