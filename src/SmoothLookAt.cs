/*
 * Each frame after other updates, turns this object toward a target, either easing the rotation
 * with damping or snapping with LookAt. In snap mode, alpha drifts toward 0 inside minDistance and
 * back toward 1 beyond it.
 */
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
    public Transform target;

    Color color;

    Transform _myTransform;
    public float damping = 6f;
    public bool smooth = true;
    public float minDistance = 10f;

    private float alpha = 1;

    void Awake ()
    {
        _myTransform = transform;
    }

    void Start ()
    {
    }

    void LateUpdate () {
        if(target){
            if(smooth)
            {
                // Look at and dampen the rotation
                Quaternion rotation = Quaternion.LookRotation(target.position - _myTransform.position);
                // The slerp factor is deltaTime times damping: at 60 fps with damping 6, each
                // frame closes about a tenth of the remaining angle, so the turn eases out.
                _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
            }else{
                // Just lookat
                transform.LookAt(target);

                float distance = Vector3.Distance( target.position, _myTransform.position);

                if(distance < minDistance)
                {
                    // At deltaTime 0.02 the factor is 0.04, so each frame keeps 96% of alpha's
                    // remaining gap.
                    alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * 2);
                }else{
                    alpha = Mathf.Lerp(alpha, 1, Time.deltaTime * 2);
                }
            }            
        }
    }
}
