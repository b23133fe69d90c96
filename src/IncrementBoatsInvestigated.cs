using UnityEngine;

public class IncrementBoatsInvestigated : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Runs once for each instance that starts, so each copy in a scene adds one.
        Global.boatsInvestigated++;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
