/*
 * Turns the attached object to face a target's position plus offset in LateUpdate, after the
 * frame's Update calls have moved things. With smooth set, it slerps toward that facing by
 * deltaTime times damping each frame; otherwise it snaps.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Look-At")]
public class SmoothLookAt : MonoBehaviour
{
    public int camNo;
	public Transform target;
    public Vector3 offset;
	private Transform _myTransform;
	public bool smooth = true;
    public float damping = 3.0f;
    
    void Awake()
    {
        _myTransform = transform;
    }
    
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void LateUpdate ()
	{
		if (target)
		{
            Vector3 dir = target.position;
            dir += offset;

            if (smooth)
            {
                Quaternion wantedRotation = Quaternion.LookRotation(dir - _myTransform.position);

                // Slerp clamps t to 1. For example, damping 3 at 60 fps covers 5% of the remaining
                // angle per frame, so the turn eases in.
                _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, wantedRotation, Time.deltaTime * damping);
            }
            else
            {
                transform.LookAt(dir);
            }
		}
	}

    // 외부에서 타겟위치 지정할때
    public void SetTarget(GameObject targetObj)
    {
        if (targetObj == null)
        {
            target = null;
        }
        else
        {
            target = targetObj.transform;
        }
    }

    // 외부에서 offset 지정할때
    public void SetOffset(Vector3 offsetPos)
    {
        offset = offsetPos;
    }

    // 외부에서 장력값 결정할때
    public void SetDamping(float damping)
    {
        this.damping = damping;
    }
}
