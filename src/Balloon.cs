/*
 * Ties a balloon to an enemy's head with a DistanceJoint2D and a stretched line sprite. It pops
 * when a recognized gesture name equals its sprite name, or when Pop is called. BalloonInit must
 * run before the first FixedUpdate, which then redraws the line from UpdateLine's values each
 * physics step until the pop. Popping unsubscribes from the gesture event, frees the joint and
 * plays the pop animation, then calls the enemy's BallPop and destroys the balloon.
 */
using UnityEngine;
using System.Collections;

public class Balloon : MonoBehaviour {

	string balloonname; //气球的名字和手势的名字要对应起来
	
	DistanceJoint2D Dj;
	
	//气球自己的transform
	Transform m_trans;
	//动画组件
	Animator m_anim;
	//敌人头的transform
	Transform TargetTran;
	
	EnemyControl Targetenemy;
	
	public GameObject LinePrefabs;
	
	public GameObject LineStart;
	
	GameObject Line;
	float LineAngle;
	Vector3 Startpos;
	Vector3 Endpos;
	Vector3 LinePos;
	float Dist;
	float lineheight;
	float scaley;
	Quaternion Rotation;
	
	int spriteindex;
	
	bool pop;

	
	//访问器，右键但气球名称，监测其值
	public string _BalloonName
	{
		get
		{
			return balloonname;
		}
		set
		{
			balloonname = value ;
		}
	}
	
	
	void Awake()
	{
		//气球的名字需要从他上的SpriteRender组件中获取
		balloonname = GetComponent<SpriteRenderer>().name;
		
		//给变量赋值
		m_trans = transform;
		m_anim = GetComponent<Animator>();
		
		//订阅判断手势的事件
		GameControl.Instance.Distinguish.OnGestureDistinguished += IsPop;
	}
	void FixedUpdate()
	{
		if(!pop)//没破裂的时候
		{
			//每次气球进入游戏的更新都要更新连线的变化
			UpdateLine();
			//连接线的拉伸和旋转
			Line.transform.localScale = new Vector3(0.05f/m_trans.localScale.x,scaley/m_trans.localScale.y,1);
			Line.transform.position = LinePos;
			Line.transform.rotation = Rotation;
		}
	}
	
	//进入游戏初始化变量有进入游戏的目标，和敌人的目标进行关联，变量赋值更新操作
	public void BalloonInit(Transform target,int index)
	{
		//将布破裂开关设置为假
		pop = false;
		//气球的index赋值，为了改变颜色
		spriteindex = index;
		//气球名称赋值
		balloonname = m_trans.GetComponent<SpriteRenderer>().sprite.name;
		
		TargetTran = target;
		Targetenemy = target.GetComponent<EnemyControl>();
		lineheight = LinePrefabs.GetComponent<SpriteRenderer>().bounds.size.y;

		//更新连接线的位置
		UpdateLine();
		
		//气球的距离连接关节，敌人已把它连到自己身上
		Dj = GetComponent<DistanceJoint2D>();
		Vector2 v = Dj.connectedAnchor;
		v.Set(0, Targetenemy.Headpos.transform.localPosition.y);
		Dj.connectedAnchor = v;
		
		Dj.distance = Dist;

		//实例化一个连接线
		Line = Instantiate(LinePrefabs, LinePos, Rotation) as GameObject;
		Line.transform.localScale = new Vector3(0.05f, scaley, 1);
		Line.transform.parent = m_trans;
	}
	
	//更新链接线长度和位置和拉伸程度
	void UpdateLine()
	{
		Startpos = LineStart.transform.position;
		Endpos = Targetenemy.Headpos.transform.position;//敌人的位置从敌人的控制其中获取，每次敌人的动画需要动态改变值
		Dist = Vector3.Distance(Endpos, Startpos);
		scaley = Dist / lineheight;
		
		LinePos = Vector3.Lerp(Startpos, Endpos, 0.5f);
		// Asin of the horizontal offset over the length gives a tilt between -90 and 90 degrees;
		// from (0,0) to (1,-1) the length is about 1.414, the midpoint is (0.5,-0.5) and the angle
		// is 45.
		LineAngle = (Mathf.Asin((Endpos.x - Startpos.x) / Dist)) * 180 / Mathf.PI;
		Rotation = Quaternion.Euler(new Vector3(0, 0, LineAngle));
	}
	
	//判断手势是否跟气球匹配
	void IsPop(string gesturename)
	{
		if (balloonname == gesturename)
		{
			//防止玩家手势传入过慢，气球状态早以脱离初始化状态
			if (m_trans.position.y < 1.05f)
			{
				StartCoroutine("BalloonPop");
			}
		}
	}
	public void Pop()
	{
		StartCoroutine("BalloonPop");

	}
	//气球破裂方法
	IEnumerator BalloonPop()
	{
		//将气球破裂的开关设置为真
		pop = true;
		//不考虑上面检测为成功的气球的手势名称
		GameControl.Instance.Distinguish.OnGestureDistinguished -= IsPop;
		//不刷新距离关节
		m_trans.GetComponent<DistanceJoint2D>().enabled = false;
		//播放动画
		m_anim.Play(Animator.StringToHash("BallPop"));
		//将布动画的开关设置为真
		m_anim.enabled = true;
		//改变气球的颜色
		m_trans.GetComponent<SpriteRenderer>().color = GameControl.Instance.BalloonColors[spriteindex];
		//直到动画的状态为最后一秒之前的时间都保持循环状态
		do
		{
			yield return null;
		}
		while (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.475f);
		//当动画播放完了，将动画状态开关改为假
		m_anim.enabled = false;
		//将敌人被气击中的方法开始，找到敌人控制脚本，执行方法（雷击的敌人已先被消除）
		if (Targetenemy != null)
			Targetenemy.BallPop();
		//消除自己
		Destroy(this.gameObject);
	} 
}
