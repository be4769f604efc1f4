/*
 * Drifts a spawned particle and destroys it once its burst animation ends; InitValue must be
 * called first, because it sets the components and the speed that the coroutine uses.
 */
using UnityEngine;
using System.Collections;

public class Bubblepar : MonoBehaviour {

	//纵轴移动的速度和时间
	public float Vspeed;
	float timer;

	//泡泡控制粒子动画的组件
	Animator m_anim;
	
	Transform m_trans;
	
	//粒子的速度
	Vector3 MoveSpeed;
	
	public void InitValue(float parentspeed)
	{
		//组件的实例化，挂载粒子的游戏对象组件
		m_anim = GetComponent<Animator>();
		m_trans = transform;

		timer = 0;
		
		//父亲速度和自己在纵轴移动的速度赋值给自己的速度
		MoveSpeed = new Vector3(-parentspeed * 0.8f, Vspeed, 0);
		StartCoroutine("StartMove");

	}

	IEnumerator StartMove ()
	{
		do
		{
			//运动传入的速度
			m_trans.Translate(MoveSpeed * Time.deltaTime);
			yield return null;
			timer += Time.deltaTime;
			//间隔一定的时间在播放动画
			if (timer > 1.5f)
			{
				//泡泡爆裂的动画效果
				m_anim.enabled = true;
			}

		}
		while (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.95f);
		//动画播放完毕粒子消除
		Destroy(this.gameObject);
		
	}
}
