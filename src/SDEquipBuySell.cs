using UnityEngine;

/// <summary>
/// Has only empty Start and Update methods, so it adds no behaviour.
/// </summary>
public class SDEquipBuySell : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
