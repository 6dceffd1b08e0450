/*
 * Spawns five DeleteEffect prefabs under "PlayerLayer", 0.1 seconds apart. Each lands at a random
 * offset of up to 50 units on x and on y from this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerateDeathEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GenerateEffect());
    }

    IEnumerator GenerateEffect()
    {
        GameObject DeleteEffectPrefab = Resources.Load<GameObject>("Prefabs/Stage/DeleteEffect");
        GameObject PlayerLayer = GameObject.Find("PlayerLayer");

        float range = 50;
        for (int i = 0; i < 5; i++)
        {
            float rangeX = Random.Range(-range, range);
            float rangeY = Random.Range(-range, range);

            Vector3 pos = new Vector3(transform.position.x + rangeX, transform.position.y+rangeY, 0f);

            Instantiate(DeleteEffectPrefab, pos, Quaternion.identity, PlayerLayer.transform);
            yield return new WaitForSeconds(0.1f);
        }

        // Destroy(this) removes only this component; the GameObject stays.
        Destroy(this);
    }

}
