/*
 * Spawns enemies and pickups in a coroutine loop that runs while the game is playing. CreateEnemy
 * waits one second first. Then, whenever fewer than four enemies are counted, it keeps rolling
 * until at least one spawn sets HasCreated, and pauses three seconds before the next round.
 * EnemyControl lowers the count through _EnemyNum when an enemy is destroyed. Dark and big enemies
 * are limited to one of each alive at a time and, like chests and potions, need a score above 20.
 */
using UnityEngine;
using System.Collections;

public class EnemyCreateControl : MonoBehaviour
{
    public Vector3 CreatePos;
    public float Xoffset;
    private int EnemyNum;
    public int _EnemyNum { get { return EnemyNum; } set { EnemyNum = value; } }

    public GameObject[] NormalEnemys;
    public GameObject BigEnemy;
    public bool BigEnemyIsAlive;
    public GameObject DarkEnemy;
    public bool DarkEnemyIsAlive;
    private GameObject Enemylist;

    private bool HasCreated;
    public GameObject ItemChest;

    public GameObject Potion;
    public bool PotionOwned;
    public bool CanCreatePotion;

    public GameObject BubblePrefab;
    private int BubbleCount;

    void Awake()
    {
        Enemylist = GameObject.FindGameObjectWithTag("EnemyList");
        BubbleCount = 1;
    }

    void Start()
    {
        StartCoroutine("CreateEnemy");
    }

    void CreateNormalEnemy(int index,int score)
    {
        // Normal enemies get 1 to minBalloonNum balloons. For example, score 25 gives
        // minBalloonNum 2, so Random.Range(1, 3) returns 1 or 2.
        int minBalloonNum = 1;
        if (score > 40)
        {
            minBalloonNum = 3;
        }
        else if (score > 20)
        {
            minBalloonNum = 2;
        }
        int tmpnum = Random.Range(1, minBalloonNum + 1);
        float xoffset = Random.Range(-Xoffset, Xoffset);
        GameObject newEnemy = Instantiate(NormalEnemys[index],CreatePos + Vector3.right * xoffset, Quaternion.identity) as GameObject;
        newEnemy.GetComponent<EnemyControl>().CreateBalloon(tmpnum, false, false);
        newEnemy.GetComponent<EnemyControl>().SetIndex(index);
        newEnemy.transform.parent = Enemylist.transform;
        HasCreated = true;
        EnemyNum++;
    }

    void CreateDarkEnemy(int score)
    {
        if (!DarkEnemyIsAlive && score > 20)
        {
            float xoffset = Random.Range(-Xoffset, Xoffset);
            GameObject newenemy = Instantiate(DarkEnemy, CreatePos + Vector3.right * xoffset, Quaternion.identity) as GameObject;
            newenemy.GetComponent<EnemyControl>().CreateBalloon(1, true, false);
            newenemy.transform.parent = Enemylist.transform;
            DarkEnemyIsAlive = true;
            HasCreated = true;
            EnemyNum++;
        }
    }

    void CreateBigEnemy(int score)
    {
        if (!BigEnemyIsAlive && score > 20)
        {

            // Big enemies get 5 or 6 balloons, because Random.Range's int maximum is exclusive.
            int tmpnum = Random.Range(5, 7);
            float xoffset = Random.Range(-Xoffset, Xoffset);
                GameObject newEnemy = Instantiate(BigEnemy, CreatePos + Vector3.right * xoffset, Quaternion.identity) as GameObject;
                newEnemy.GetComponent<EnemyControl>().CreateBalloon(tmpnum, false, true);
                newEnemy.transform.parent = Enemylist.transform;
                BigEnemyIsAlive = true;
                HasCreated = true;
                EnemyNum++;
          }
    }


    IEnumerator CreateEnemy()
    {
        yield return new WaitForSeconds(1f);

        int currentscore = 0;
        do
        {
            // With four or more enemies, the loop only waits a frame and checks again.
            if (EnemyNum < 4)//场上enemy小于4个
            {
                currentscore = GameControl.score;
                // Dark and big rolls create nothing at score 20 or below, or while one is alive.
                // In that case this loop rerolls, possibly in the same frame, until something is
                // spawned.
                while (!HasCreated)
                {
                    // Rolls 0 to 8: 0 to 2 pick that normal enemy type, 3 to 5 a dark enemy, and 6
                    // to 8 a big one, a third each.
                    int index = Random.Range(0, 9);
                    if (index < 3)
                    {
                        CreateNormalEnemy(index, currentscore);
                    }
                    else if (index < 6)
                    {
                        CreateDarkEnemy(currentscore);
                    }
                    else
                    {
                        CreateBigEnemy(currentscore);
                    }
                    index = Random.Range(0, 10);
                    // Above score 20 there is a 3 in 10 chance of a chest, followed by a 4.5 s
                    // pause within the round.
                    if (index <= 2 && currentscore > 20)
                    {
                        CreateItemChest();
                        HasCreated = true;
                        yield return new WaitForSeconds(4.5f);
                    }
                    index = Random.Range(0, 10);
                    // Potions also need at least one entry in GameControl's CanCreateItemIndex.
                    if (index <= 2 && currentscore > 20 && GameControl.Instance.CanCreateItemIndex.Count > 0)
                    {
                        CreatePotion();
                        HasCreated = true;
                        yield return new WaitForSeconds(2.5f);

                    }
                    // True at scores 1, 41, 81 and so on; at score 0 the C# remainder is -1, so no
                    // bubble appears. The score is read once per round, so a bubble can appear
                    // every round while the score stays on such a value.
                    if ((currentscore - 1) % 40 == 0 && GameControl.Instance.CanCreateItemIndex.Count > 0)
                    {
                        CreateBubble();
                        BubbleCount++;
                        HasCreated = true;
                    }

                }
                // Reset for the next round before the 3 s pause.
                HasCreated = false;
                yield return new WaitForSeconds(3f);
            }
            else
            {
                yield return null;
            }
        }
        while (GameControl.gamestate == GameState.Playing);
    }

    void CreateItemChest()
    {
        // Side 0 puts the chest on the left and 1 on the right, and the side is passed to
        // InitValues.
        int tmp = Random.Range(0, 2);
        Vector3 tmppos=Vector3.zero;
        if (tmp == 0)
        {
            tmppos = new Vector3(-0.85f, 0.6f,0);
        }
        else
        {
            tmppos = new Vector3(0.85f, 0.6f, 0);
        }
        GameObject newObj = Instantiate(ItemChest, tmppos, Quaternion.identity) as GameObject;
        newObj.GetComponent<ItemChestControl>().InitValues(tmp);
    }

    void CreatePotion()
    {
        Vector3 pos;
        // Uses the same two-sided choice as the chest, placed slightly lower and closer to the
        // centre.
        int tmp = Random.Range(0, 2);
        if (tmp == 0) pos = new Vector3(-0.8f, 0.5f, 0);
        else pos = new Vector3(0.8f, 0.5f, 0);
        GameObject newobj = Instantiate(Potion, pos, Quaternion.identity) as GameObject;
        newobj.GetComponent<PotionControl>().InitValue(tmp);
    }

    void CreateBubble()
    {
        Vector3 pos = new Vector3(-0.8f, 0.36f, 0);
        GameObject newobj = Instantiate(BubblePrefab, pos, Quaternion.identity) as GameObject;
        newobj.GetComponent<BubbleControl>().InitValue();
    }

}
