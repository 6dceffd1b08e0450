/*
 * Runs a pair of orbiting sub bullets that appear while LeftShift and Z are both held. DoSubShot
 * reads the keys each frame and, on first use, creates both orbiters as children of this object
 * and starts their DoMove here. After that, each change of key state swaps between the
 * StartSubShot grow coroutine and the FinishSubShot shrink coroutine. This component does not
 * destroy the orbiters: when inactive they shrink to scale 0 with their colliders off and keep
 * circling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubShot1Control : MonoBehaviour
{
    GameObject instanceA;
    GameObject instanceB;

    SubBulletControl_1 scriptA;
    SubBulletControl_1 scriptB;

    CircleCollider2D colliderA;
    CircleCollider2D colliderB;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DoSubShot());
    }

    private IEnumerator DoSubShot()
    {
        GameObject SubBullet = Resources.Load<GameObject>("Prefabs/Stage/PlayerShot/SubBullet_1");
        GameObject PlayerBulletsLayer = GameObject.Find("PlayerBulletsLayer");

        bool isFirst = true;
        bool isActive = false;

        // Iterator bodies run only once started, so creating these before the orbiters exist is
        // fine; the first start comes after the first-use block fills instanceA and instanceB.
        IEnumerator startSubShot = StartSubShot();
        IEnumerator finishSubShot = FinishSubShot();
        while (true)
        {
            bool is_Slow = Input.GetKey(KeyCode.LeftShift);
            bool is_Fire = Input.GetKey(KeyCode.Z);

            //スロー時かつ発射ボタンが押されていたら
            if (is_Slow && is_Fire)
            {
                if (isFirst)
                {
                    //生成する
                    instanceA = Instantiate(SubBullet, this.transform.position, Quaternion.identity, this.transform);
                    scriptA = instanceA.GetComponent<SubBulletControl_1>();
                    colliderA = instanceA.GetComponent<CircleCollider2D>();
                    // Start angles of 1° and 181° put the two orbiters on opposite sides of the
                    // circle.
                    scriptA.deg = 1;

                    instanceB = Instantiate(SubBullet, this.transform.position, Quaternion.identity, this.transform);
                    scriptB = instanceB.GetComponent<SubBulletControl_1>();
                    colliderB = instanceB.GetComponent<CircleCollider2D>();
                    scriptB.deg = 180 + 1;

                    StartCoroutine(scriptA.DoMove());
                    StartCoroutine(scriptB.DoMove());

                    isFirst = false;
                }

                if (!isActive)
                {
                    // A stopped iterator would resume part-way and a finished one does nothing, so
                    // each change of state stops the other coroutine and replaces its iterator
                    // with a fresh one for next time.
                    StopCoroutine(finishSubShot);
                    finishSubShot = FinishSubShot();
                    StartCoroutine(startSubShot);
                }

                isActive = true;
            }
            else
            {
                if (isActive)
                {
                    StopCoroutine(startSubShot);
                    startSubShot = StartSubShot();
                    StartCoroutine(finishSubShot);
                }

                isActive = false;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Enables both colliders, then grows from 0 to 3 by 0.1 per frame, about 31 frames; a restart
    /// begins again at scale 0.
    /// </summary>
    IEnumerator StartSubShot()
    {
        colliderA.enabled = true;
        colliderB.enabled = true;

        float scale = 0;
        while (scale <= 3)
        {
            instanceA.transform.localScale = new Vector3(scale, scale, scale);
            instanceB.transform.localScale = new Vector3(scale, scale, scale);

            scale += 0.1f;
            yield return null;
        }
    }

    IEnumerator FinishSubShot()
    {
        float scale = 3;
        while (scale >= 0)
        {
            instanceA.transform.localScale = new Vector3(scale, scale, scale);
            instanceB.transform.localScale = new Vector3(scale, scale, scale);

            scale -= 0.1f;
            yield return null;
        }

        colliderA.enabled = false;
        colliderB.enabled = false;
    }
}
