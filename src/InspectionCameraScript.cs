using UnityEngine;

public class InspectionCameraScript : MonoBehaviour
{
    public Vector3 InspectObjectPosition = Vector3.zero;
    public Vector3 InspectObjectScale = Vector3.one;

    // Start is called before the first frame update
    void Start()
    {
        // Throws in Start if there is no object named exactly InspectObjectPos.
        Transform Pos = GameObject.Find("InspectObjectPos").transform;

        InspectObjectPosition = Pos.localPosition;
        InspectObjectScale = Pos.localScale;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
