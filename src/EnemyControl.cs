/*
 * Moves one enemy down under its balloons and decides how it ends: landing ends the game, while
 * losing every balloon or being struck by a bolt destroys it for score and money. The spawner
 * calls CreateBalloon right after instantiation; it spawns balloons jointed to the enemy and
 * counts them. BallPop lowers that count and, at zero, sets IsFalling, which the next FixedUpdate
 * turns into EnemyDestroy. Reaching LandPosY calls EnemyLand, or EnemyBurn when GameControl
 * reports Burned. The Landed flag makes each ending run only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 挂载在Enemy上，控制Enemy飞行下落碰到地面生成火焰
/// </summary>
public class EnemyControl : MonoBehaviour
{
    public float DownSpeed;//enemy下落速度
    public bool RangeSpeed;
    private float FallSpeed;//enemy触发特效烧毁后下落速度
    private bool IsFalling;//触发特效
    public float LandPosY;   //落地点位置
    private bool Landed;  //已经落地
    private Transform m_trans;  //位移控制
    private Animator m_anim;

    public GameObject columnprefab;  //火焰和地面
    public float columnY;
    public GameObject fireprefab;
    public float fireY;
    public float cfsizeX;
    public GameObject exploedprefab;

    public GameObject balloonprefab;//平添个气球

    public GameObject Headpos;
    public Vector3[] BalloonStartPos;
    private List<GameObject> Balloonobj;
    private int balloonNum;

    private GameObject BalloonList;

    private bool Isdarkenemy;
    private bool Isbigenemy;

    private List<int> SpriteIndexs;

    public GameObject EnemyParticle;
    private int EnemyIndex;

    public GameObject MoneyPrefab;

    void Awake()
    {
        m_trans = transform;
        m_anim = GetComponent<Animator>();
        BalloonList = GameObject.FindGameObjectWithTag("BalloonList");
        IsFalling = false;
        SpriteIndexs = new List<int>();
        GameControl.Instance.Bolt += Thunderstruck;
    }

    void Start()
    {
        FallSpeed = 1;
    }

    void FixedUpdate()
    {
        if (!Landed)
        {
            if (!IsFalling)//没有烧毁，渐渐下落
            {
                Debug.Log(DownSpeed);
                m_trans.Translate(Vector3.down * DownSpeed * Time.deltaTime);
                // Landed is set in EnemyLand and at the start of EnemyBurn, before its first
                // yield. So this branch fires once, and the burn coroutine is not restarted on
                // every physics step.
                if (m_trans.position.y <= LandPosY)//渐渐下落到地面，播放脚步声
                {
                    if (!GameControl.Instance.Burned)
                    {
                        EnemyLand();
                    }
                    else
                    {
                        StartCoroutine("EnemyBurn");
                    }
                }
            }
            else//烧毁
            {
                Landed = true;
                EnemyDestroy();
            }
        }
    }

    void EnemyLand()
    {
        m_anim.SetBool("Land", true);//播放脚步声动画,调整状态机连接待机状态
        Landed = true;
        // The column and fire are skipped once the game state is GameOver, but GameOver is called
        // either way.
        if (GameControl.gamestate != GameState.GameOver)
        {
            GameObject newobj = Instantiate(columnprefab, new Vector3(m_trans.position.x, columnY, 0), Quaternion.identity) as GameObject;
            // Both effects are stretched to cfsizeX in x while keeping their prefab y scale.
            newobj.transform.localScale = new Vector3(cfsizeX, newobj.transform.localScale.y, 1);
            newobj = Instantiate(fireprefab, new Vector3(m_trans.position.x, fireY, 0), Quaternion.identity) as GameObject;
            newobj.transform.localScale = new Vector3(cfsizeX, newobj.transform.localScale.y, 1);
        }
        GameControl.Instance.GameOver();
    }

    public void SetIndex(int index)
    {
        EnemyIndex = index;
    }

    void EnemyDestroy()
    {
        Sprite[] tmpsprites;
        // Dark and big enemies clear their alive flag on the creator, which lets another of that
        // kind spawn. Only normal enemies also throw a head sprite, chosen by EnemyIndex.
        if (Isdarkenemy)
        {
            GameControl.Instance.EnemyCreator.DarkEnemyIsAlive = false;
            tmpsprites= GameControl.Instance.DarkEnemyBody;
        }
        else if (Isbigenemy)
        {
            GameControl.Instance.EnemyCreator.BigEnemyIsAlive = false;
            tmpsprites = GameControl.Instance.BigEnemyBody;
        }
        else
        {
            Sprite[] tmpheads = GameControl.Instance.NormalEnemyHead;
            tmpsprites = GameControl.Instance.NormalEnemyBody;
            GameObject newobj = Instantiate(EnemyParticle, m_trans.position, Quaternion.identity) as GameObject;
            newobj.GetComponent<SpriteRenderer>().sprite = tmpheads[EnemyIndex];
        }
        // Each kill lowers the creator's enemy count, adds one point and 4 money, and spawns one
        // particle per body sprite plus 4 money pickups.
        GameControl.Instance.EnemyCreator._EnemyNum--;
        GameControl.score++;
        GameControl.Instance.ShowScore();
        GameControl.Money += 4;
        Instantiate(exploedprefab, m_trans.position + Vector3.down * 0.02f, Quaternion.identity);
        for (int i = 0; i < tmpsprites.Length; i++)
        {
            GameObject newobj = Instantiate(EnemyParticle, m_trans.position, Quaternion.identity) as GameObject;
            newobj.GetComponent<SpriteRenderer>().sprite = tmpsprites[i];
        }
        for (int i = 0; i < 4; i++)
        {
            Instantiate(MoneyPrefab, m_trans.position, Quaternion.identity);
        }
        // Unsubscribing before destruction keeps a later Bolt from calling into a destroyed enemy.
        GameControl.Instance.Bolt -= Thunderstruck;
        Destroy(gameObject);

    }

    public void CreateBalloon(int num, bool IsDark, bool IsBig)  //创建气球
    {
        Balloonobj = new List<GameObject>();
        Isdarkenemy = IsDark;
        Isbigenemy = IsBig;
        Vector3 newpos = Vector3.zero;
        balloonNum = num;
        int firstindex = 3;
        int secindex = GameControl.Instance.BalloonSprites.Length;  //气球图片 
        // Dark enemies pick balloon sprites from indices 0 to 2, and other enemies from 3 up to
        // the last sprite, because Random.Range's int maximum is exclusive.
        if (Isdarkenemy)    //才生成怪物按照比例生成三种气球
        {
        firstindex = 0;
        secindex = 3;
        }    //否则为普通
        int currentindex = 0;
        for (int i = 0; i < num; i++)
        {
            // Balloons sit in rows of three: balloon i uses BalloonStartPos[i / 3] and is shifted
            // 0.1 right per column. For example, i = 4 is row 1, column 1.
            newpos = m_trans.position + BalloonStartPos[i / 3] + i % 3 * Vector3.right * 0.1f;
            // The joint target is set on the prefab before Instantiate, so each copy is attached
            // to this enemy's rigidbody.
            balloonprefab.GetComponent<DistanceJoint2D>().connectedBody = m_trans.rigidbody2D;
            GameObject newball = Instantiate(balloonprefab, newpos, Quaternion.identity) as GameObject;
            Balloonobj.Add(newball);
            currentindex = Random.Range(firstindex, secindex);
            // Draws again until the index is unused on this enemy, so all of its balloons differ.
            // num must therefore not exceed the size of the index range.
            while (IndexRepeat(SpriteIndexs, currentindex))
            {
                currentindex = Random.Range(firstindex, secindex);
            }
            SpriteIndexs.Add(currentindex);
            newball.GetComponent<SpriteRenderer>().sprite = GameControl.Instance.BalloonSprites[currentindex];
            newball.GetComponent<Balloon>().BalloonInit(m_trans, currentindex);
            newball.transform.parent = BalloonList.transform;
        }
        // Cleared so the next CreateBalloon call starts with no used indices.
        SpriteIndexs.Clear();
    }
    

    bool IndexRepeat(List<int> indexs, int currentindex)
    {
        for (int i = 0; i < indexs.Count; i++)
        {
            if (currentindex == indexs[i])
            {
                return true;
            }
        }
        return false;
    }

    public void BallPop()//气球爆炸
    {
        balloonNum--;
            // At zero balloons the enemy starts falling, and FixedUpdate destroys it on the next
            // step.
            if (balloonNum == 0)
            {
                IsFalling = true;
                m_anim.SetBool("Pop", true);//enemy播放爆炸动画
            }
    }
    void Thunderstruck()
    {
        m_anim.SetBool("Thunder", true);
        IsFalling = true;
        // Unsubscribes at once, so a second bolt has no effect on this enemy.
        GameControl.Instance.Bolt -= Thunderstruck;
        for (int i = 0; i < Balloonobj.Count; i++)
        {
            // Popped or destroyed balloons compare equal to null and are skipped.
            if (Balloonobj[i] != null)
                Balloonobj[i].GetComponent<Balloon>().Pop();
        }

    }

    IEnumerator EnemyBurn()
    {
        m_anim.SetBool("Burn", true);
        Landed = true;
        for (int i = 0; i < Balloonobj.Count; i++)
        {
            if (Balloonobj[i] != null)
                Balloonobj[i].GetComponent<Balloon>().Pop();
        }
        // Destruction waits 0.75 s after the burn animation starts, then ends the burn on
        // GameControl before scoring the kill.
        yield return new WaitForSeconds(0.75f);
        GameControl.Instance.BurnEnd();
        EnemyDestroy();
    }
}
