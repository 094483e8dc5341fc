using UnityEngine;

public class DestroyAfterSecond : MonoBehaviour
{
	float destroyAfter = 1f;
    // Use this for initialization
    void Start()
    {
        // Removes the whole object one second after it appears.
        Destroy(gameObject, destroyAfter);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
