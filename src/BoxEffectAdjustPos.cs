using UnityEngine;


public class BoxEffectAdjustPos : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Set again every frame, so the local offset stays pinned whatever else moves it.
        transform.localPosition = new Vector3(0.0444f, -0.1302f, -0.004f);
    }
}
