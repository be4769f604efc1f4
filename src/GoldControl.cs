/*
 * Coin that bursts out with a random velocity and bounces inside fixed bounds. Two seconds after
 * Start, the Invoke call sets the animator's Destroy flag, and a coroutine waits until that
 * animation is 95% done before destroying the object.
 */
using UnityEngine;
using System.Collections;

public class GoldControl : MonoBehaviour {
	private Animator m_anim;
	
	public float VelocityX;
	public float VelocityY;
	
	private Transform m_trans;
	private Rigidbody2D m_rigid;
	
	private float Xrate;
	private float Yrate;
	
	void Awake(){
		m_anim = GetComponent<Animator>();
		m_trans = transform;
		m_rigid = GetComponent<Rigidbody2D>();
	}
	
	
	void Start () {
		Invoke("StartDestroy", 2f);
		
		// X ranges from -1 to 1 so coins fly either way; Y ranges from 0 to 1 so they start level
		// or rising.
		Xrate = Random.Range(-1f, 1f);
		Yrate = Random.Range(0f, 1f);
		
		m_rigid.velocity = new Vector2(Xrate * VelocityX, Yrate * VelocityY);
	}
	
	void FixedUpdate(){
		// Velocity flips only when a coin is moving outward past x ±0.66 or downward below y
		// -0.83, so a coin already heading back is not flipped again.
		if ((m_trans.position.x <= -0.66f && m_rigid.velocity.x < 0) || (m_trans.position.x >= 0.66f && m_rigid.velocity.x > 0))
			m_rigid.velocity = new Vector2(-m_rigid.velocity.x, m_rigid.velocity.y);
		if (m_trans.position.y <= -0.83f && m_rigid.velocity.y < 0)
			m_rigid.velocity = new Vector2(m_rigid.velocity.x, -m_rigid.velocity.y);
	}
	
	void StartDestroy()
	{
		m_anim.SetBool ("Destroy", true);
		StartCoroutine("_Destroy");
	}
	
	IEnumerator _Destroy()
	{
		AnimatorStateInfo anim;
		do
		{
			// Yields first, so the animator has a frame to enter the new state before
			// normalizedTime is read.
			yield return null;
			anim = m_anim.GetCurrentAnimatorStateInfo(0);
		}while(anim.normalizedTime < 0.95f);
		
		Destroy(gameObject);
	}

}
