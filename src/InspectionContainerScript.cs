using UnityEngine;

public class InspectionContainerScript : MonoBehaviour
{
    public Vector4 layoutTypes = new Vector4(1, 2, 3, 4);

    // Start is called before the first frame update
    void Start()
    {
        // Abs lets a negative boatLayoutType match too. Containers that match none of the four
        // layout types are removed, so only the boarded boat's layout stays.
        if (layoutTypes.x != Mathf.Abs(Global.boatLayoutType) && layoutTypes.y != Mathf.Abs(Global.boatLayoutType) && layoutTypes.z != Mathf.Abs(Global.boatLayoutType) && layoutTypes.w != Mathf.Abs(Global.boatLayoutType))
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
