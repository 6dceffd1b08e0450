/*
 * Turns this object into a burst when it enters a trigger tagged "Wall": it plays the burst sound
 * and spawns a ring of number star bullets under "BossBulletsLayer/Depth2". prefabType 0 gives
 * orange SmallStar bullets, and 1 gives VerySmallStar bullets in random pale colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class BurstControl : MonoBehaviour
{
    public int prefabType;
    public int number;

    private GameObject BossBulletsLayer;
    private GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        BossBulletsLayer = GameObject.Find("BossBulletsLayer/Depth2");
        Player = GameObject.Find("Player_" + GlobalMethod.global.GetSelectPlayerId() + "(Clone)");
    }

    void GenerateBurstStars()
    {
        GameObject prefab = null;

        if (prefabType == 0)
        {
            prefab = Resources.Load<GameObject>("Prefabs/Stage/SmallStar");
        }
        else if (prefabType == 1)
        {
            prefab = Resources.Load<GameObject>("Prefabs/Stage/VerySmallStar");
        }

        Color orange = new Color(255f / 255f, 200f / 255f, 0f / 255f);
        for (int i = 0; i < number; i++)
        {
            GameObject obj = Instantiate(prefab, transform.position, Quaternion.identity, BossBulletsLayer.transform);
            EnemyBulletControl control = obj.GetComponent<EnemyBulletControl>();

            // Bullets are spaced 360/number degrees apart, shifted by 1. For number 4 the angles
            // are 1, 91, 181 and 271.
            float angle = (i * (360f / number) + 1) % 360;

            int symbol = 1;
            // Angles up to 180 get y = -1, and the rest get y = +1; x comes from tan. So angle 1
            // gives about (-0.017, -1), nearly straight down, and 181 gives about (0.017, 1),
            // nearly straight up.
            if (angle <= 180) symbol *= -1;

            Vector2 vector = new Vector2(Mathf.Tan(Mathf.Deg2Rad * angle) * symbol, symbol);
            vector.Normalize();

            float speed = 0.5f;
            control.SetParam(vector, speed);

            if (prefabType == 0)
            {
                obj.transform.Find("Image").gameObject.GetComponent<Image>().color = orange;
            }
            else if (prefabType == 1)
            {
                obj.transform.Find("Image").gameObject.GetComponent<Image>().color = GetColor();
            }
        }
    }

    Color GetColor()
    {
        // Float Random.Range can return 3, which also takes default. Each color has one channel at
        // 1 and the other two between 0.7 and 1.
        int rand = (int)Random.Range(0f, 3f);
        switch (rand)
        {
            case 0:
                return new Color(1f, Random.Range(0.7f, 1.0f), Random.Range(0.7f, 1.0f));
            case 1:
                return new Color(Random.Range(0.7f, 1.0f), 1f, Random.Range(0.7f, 1.0f));
            default:
                return new Color(Random.Range(0.7f, 1.0f), Random.Range(0.7f, 1.0f), 1f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Wall")
        {
            GlobalMethod.global.CallBurstSE();
            GenerateBurstStars();
        }
    }

}
