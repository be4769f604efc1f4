/*
 * Moves a bubble along a fixed path with iTween, trailing particles, and lets a matching gesture
 * turn it into an item. InitValue picks a random creatable index, which selects from the parallel
 * color, icon and name tables, then starts the move, the particle coroutine and the gesture
 * subscription. The bubble is destroyed either when the path ends or when the gesture matches, and
 * it unsubscribes first in both cases.
 */
using UnityEngine;
using System.Collections;

public class BubbleControl : MonoBehaviour {

	//节点数组
	public Vector3[] paths;
	//水泡移动速度
	public float MoveSpeed;

	//水泡的随机数
	int IconIndex;
	//自己的transform的值
	Transform m_trans;
	
	//水泡的名称
	string IconName;
	
	//通过创造的粒子预设
	public GameObject ParticlePrefab;
	
	//全局静态变量
	GameControl gamecontrol;

	
	void Awake()
	{
		m_trans = transform;
	}
	
	//在游戏控制脚本中实例化的时候运行的方法
	public void InitValue()
	{
		gamecontrol = GameControl.Instance;
		
		//从可以生成的水泡种类中随机选取一个
		int random = Random.Range(0, gamecontrol.CanCreateItemIndex.Count);
		//将这个随机数对应的身体内部的颜色引用至此脚本
		IconIndex = gamecontrol.CanCreateItemIndex[random];
		
		//重置液体的颜色
		m_trans.FindChild("liquid").GetComponent<SpriteRenderer>().color = gamecontrol.BalloonColors[IconIndex];
		//重置按钮的图案
		m_trans.FindChild("Icon").GetComponent<SpriteRenderer>().sprite = gamecontrol.BubbleIcons[IconIndex];
		//更改按钮名称
		IconName = gamecontrol.ItemNames[IconIndex];
		
		//iTween的移动方式，依照所给的节点，在场景中移动
		Hashtable hash = new Hashtable();
		//将节点放置进数组
		hash.Add("path", paths);
		hash.Add("easeType", iTween.EaseType.linear);
		hash.Add("movetopath", true);
		hash.Add("speed", MoveSpeed);
		//移动到终点执行的动作
		hash.Add("oncomplete", "MoveEnd");
		//执行动作的目标是自己
		hash.Add("oncompletetarget", this.gameObject);
		//让自己移动，开始移动
		iTween.MoveTo(gameObject, hash);
		//让自己在移动时开始创造粒子
		StartCoroutine("CreateParticle");
		
		//订阅判断手势的事件
		gamecontrol.Distinguish.OnGestureDistinguished += OnGestureDown;
	}
	
	//形成粒子的方法
	IEnumerator CreateParticle()
	{
		while(true)
		{
			//创建水泡的时候，随机生成创建粒子位置的y轴偏移
			float Yrandom = Random.Range(-0.12f, 0.12f);
			//实例化一个粒子
			GameObject go = Instantiate(ParticlePrefab, m_trans.position + new Vector3(0, Yrandom, 0),Quaternion.identity) as GameObject;

			
			go.transform.parent = m_trans;
			
			// Reset after parenting so the particle takes on the bubble's scale.
			go.transform.localScale = new Vector3(1,1,1);

			//得到粒子挂载的脚本，让他也获得水泡的速度
			go.GetComponent<Bubblepar>().InitValue(MoveSpeed);
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	//  水泡到达终点时运行的方法
	void MoveEnd()
	{
		//水泡不在进行检测手势是否存在的事件
		gamecontrol.Distinguish.OnGestureDistinguished -= OnGestureDown;
		//销毁水泡
		Destroy(this.gameObject);
	}
	
	
	void OnGestureDown(string gesturename)
	{
		if(gesturename == IconName)
		{
			// Unsubscribes before destroying so that no later gesture reaches a destroyed bubble.
			gamecontrol.Distinguish.OnGestureDistinguished -= OnGestureDown;
			//使用水泡道具，生成给玩家的水泡道具
			gamecontrol.UseItem(IconIndex);
			Destroy(this.gameObject);
			
		}
	}
}
