/*
 * Flings a debris sprite. On creation it gets a random spin, a random sideways speed and an upward
 * launch under reduced gravity, and it is destroyed once it falls below y = -1.2.
 */
using UnityEngine;
using System.Collections;

public class Enemyparticle : MonoBehaviour
{
    private Rigidbody2D m_rigid;
    private Transform m_trans;

    public float MinAngleSpeed;
    public float MaxAngleSpeed;
    public float Velocity;

    void Awake()
    {
        m_trans = transform;
        m_rigid = GetComponent<Rigidbody2D>();
        Init();
    }

    void Update()
    {
        if (m_trans.position.y < -1.2f)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// 初始化角度速度
    /// </summary>
    void Init()
    {
        float Anglespeed = Random.Range(MinAngleSpeed, MaxAngleSpeed);

        StartCoroutine(StartRotate(Anglespeed));
        int Symbol = Random.Range(0, 2);
        float Direction=1;
        if(Symbol==0)
        {
            Direction=-1;
        }
        // Sideways speed is up to half of Velocity, in a random direction. StartMove reapplies it
        // every frame, so physics only changes the vertical speed.
        float MoveSpeed = Direction * Random.Range(0f, 0.5f) * Velocity;
        StartCoroutine(StartMove(MoveSpeed));
        float speed = Random.Range(0.85f, 1f);

        // Launch speed is 85% to 100% of Velocity.
        m_rigid.velocity = new Vector2(m_rigid.velocity.x, Velocity * speed);//给一个初始竖直速度
        m_rigid.gravityScale = 0.3f;
    }

    IEnumerator StartRotate(float speed)
    {
        while (true)
        {
            m_trans.Rotate(Vector3.forward * speed * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator StartMove(float VelocityX)
    {
        while (true)
        {
            m_rigid.velocity = new Vector2(VelocityX, m_rigid.velocity.y);
            yield return null;
        }
    }
}
