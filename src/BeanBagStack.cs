/*
 * Builds a visual pile of bean bags that grows one bag per AddBag call, laid out in columns that
 * shift right, sit lower, grow larger and lighten with each column. Listeners are told the count
 * on every change and once the maximum is reached. ResetBags must run before the first AddBag,
 * since the bag list is only created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeanBagStack : MonoBehaviour
{
    public delegate void OnCallback();
    public delegate void OnCallbackChanged(int bags, int bagsMax);
    public OnCallbackChanged onBagsChanged;
    public OnCallback onBagsCompleted;

    public GameObject beanBagPrefab;

    private List<GameObject> piledBags;
    private Vector3 position;
    private Vector3 startPosition;

    private int stackAmount = 30;
    private int bags = 0;
    private int bagsMax = 75;

    private Color color = Color.white;

    // Use this for initialization
    void Start()
    {
        position = transform.position;
        startPosition = transform.position;
    }

    public void SetMaxBags(int max)
    {
        bagsMax = max;
        // Column height is half the maximum plus one, capped at 25: 75 bags gives 25 per column,
        // 20 bags gives 11.
        stackAmount = Mathf.Min((bagsMax / 2) + 1, 25);
    }

    public void ResetBags()
    {
        bags = 0;
        if (piledBags != null)
        {
            for (int i = 0; i < piledBags.Count; ++i)
            {
                Destroy(piledBags[i]);
            }
        }

        piledBags = new List<GameObject>();

        if (onBagsChanged != null)
        {
            onBagsChanged(bags, bagsMax);
        }
    }

    public void AddBag()
    {
        // Column and row come from the count before it is incremented, so the first bag lands at
        // column 0, row 0.
        int stack = bags / stackAmount;
        int bagInStack = bags % stackAmount;
        ++bags;

        SoundManager.instance.PlaySound("game", "SFX_MG_2013_BeanCounters_BagUnload", false);

        if (onBagsChanged != null)
        {
            onBagsChanged(bags, bagsMax);
        }

        // The bag that reaches the maximum fires the completion callback and is not spawned.
        if (bags >= bagsMax)
        {
            if (onBagsCompleted != null)
            {
                onBagsCompleted();
            }

            return;
        }

        GameObject aBag = (GameObject)Instantiate(beanBagPrefab);
        piledBags.Add(aBag);

        // Rows rise 0.25 plus 0.03 per column, and each column starts 0.32 lower: column 1, row 2
        // sits 2 * 0.28 - 0.32 = 0.24 above the start.
        position.y = startPosition.y + bagInStack * (0.25f + stack * 0.03f) + stack * -0.32f;
        position.x = startPosition.x + stack * 0.64f + Random.Range(-0.1f, 0.1f);

        aBag.transform.position = position;
        aBag.transform.rotation = Quaternion.Euler(0.0f, 0.0f, Random.Range(-5.0f, 5.0f));

        Vector3 scale = Vector3.one;
        // A random sign mirrors the bag horizontally, so bags look varied.
        scale.x = (Random.Range(0, 2) == 0 ? -1 : 1) * Random.Range(0.9f, 1.1f);
        scale *= 0.7f + stack * 0.1f;
        aBag.transform.localScale = scale;

        SpriteRenderer sr = aBag.GetComponent<SpriteRenderer>();
        // Later bags get higher sorting orders and draw over earlier ones.
        sr.sortingOrder = bags + 10;

        // Grey starts at 0.7 and brightens by 0.1 per column.
        color.r = 0.7f + 0.1f * stack;
        color.g = 0.7f + 0.1f * stack;
        color.b = 0.7f + 0.1f * stack;

        sr.color = color;
    }
}
