using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionDestroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("DestroyMe");
    }

    IEnumerator DestroyMe()
    {
        // One second gives the explosion sound time to finish before removal.
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
