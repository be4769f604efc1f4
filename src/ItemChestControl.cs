/*
 * Item chest that flies sideways and reacts to recognised gestures. It subscribes to the gesture
 * event in Start and compares each gesture name with its current icon's display name. A match pops
 * it: one particle per chest sprite, eight coins and score gains, then it is removed after 0.64
 * seconds. The "01" gesture plays a thunder animation before popping. It stops listening past x
 * ±0.72 or when popped, and destroys itself beyond |x| 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemChestControl : MonoBehaviour {
	Transform m_trans;
	Animator m_anim;

	Vector3 Dir;
	
	public float MoveSpeed;
	private int Life;
	public GameObject Item_Icon;
	List<int> IconIndexs;
	private int CurrentIndex;
	
	public GameObject Particles;
	public GameObject MoneyPrefab;
	
	bool Dead;
	
	void Awake()
	{
		m_trans = transform;
		m_anim = GetComponent<Animator>();
	}
	
	void Start () {
		GameControl.Instance.Distinguish.OnGestureDistinguished += GestureDown;
	}

	/// <summary>
	/// Must be called before the chest moves: dir 0 moves right, anything else left. The icon index
	/// matches GameControl.IconNames, which supplies the name a gesture must equal.
	/// </summary>
	public void InitValues(int dir)
	{
		IconIndexs = new List<int>();
		Life = 1;

		if(dir == 0) {
			Dir = Vector3.right;
		}
		else {
			Dir = Vector3.left;
		}

		CurrentIndex = Random.Range(0, GameControl.Instance.Icons.Length);
		Item_Icon.GetComponent<SpriteRenderer>().sprite = GameControl.Instance.Icons[CurrentIndex];
		IconIndexs.Add(CurrentIndex);
	}

	void FixedUpdate()
	{
		if(!Dead){
			m_trans.Translate(Dir * MoveSpeed * Time.deltaTime);
			
			// Stops listening once near the edge, so a chest leaving the screen can no longer be
			// popped.
			if((Dir.x == 1 && m_trans.position.x >= 0.72f) || (Dir.x == -1 && m_trans.position.x <= -0.72f))
				GameControl.Instance.Distinguish.OnGestureDistinguished -= GestureDown;
			
			if(Mathf.Abs(m_trans.position.x) >= 1f)
				Destroy(gameObject);
		}
	}
	
	void GestureDown(string name)
	{
		if(name == GameControl.Instance.IconNames[CurrentIndex]){
			Life--;
			// When lives remain, a new icon not yet used on this chest is drawn; the loop needs an
			// unused icon to exist in order to end.
			if(Life != 0){
				CurrentIndex = Random.Range(0, GameControl.Instance.Icons.Length);
				while(IndexRepeat()){
					CurrentIndex = Random.Range(0, GameControl.Instance.Icons.Length);
				}

				IconIndexs.Add(CurrentIndex);
				Item_Icon.GetComponent<SpriteRenderer>().sprite = GameControl.Instance.Icons[CurrentIndex];
			}
			else{
				StartCoroutine("StartDestroy");
			}
		}
		else if(name == "01"){
			StartCoroutine("bolt");
		}
	}
	
	bool IndexRepeat()
	{
		for(int i = 0; i < IconIndexs.Count; i++){
			if(IconIndexs[i] == CurrentIndex)
				return true;
		}
		
		return false;
	}

	IEnumerator StartDestroy()
	{
		m_anim.SetBool("Dead", true);
		GameControl.Instance.Distinguish.OnGestureDistinguished -= GestureDown;
		//pop된 Effect 표시
		for(int i = 0; i < GameControl.Instance.ItemChestBody.Length; i++){
			GameObject go = Instantiate(Particles, m_trans.position, Quaternion.identity) as GameObject;
			go.GetComponent<SpriteRenderer>().sprite = GameControl.Instance.ItemChestBody[i];
		}

		for(int i = 0; i<8; i++){
			Instantiate(MoneyPrefab, m_trans.position, Quaternion.identity);
		}
		
		Dead = true;
		m_trans.position += Vector3.up * 0.1f;
		Destroy(m_trans.GetChild(0).gameObject);

		// Adds 1 and refreshes the in-play score; the 20 added afterwards shows only on the next
		// ShowScore call.
		GameControl.score ++;

		GameControl.Instance.ShowScore();
		GameControl.score += 20;
		
		yield return new WaitForSeconds(0.64F);
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Unsubscribes at once so that gestures are ignored during the 0.5 second thunder animation,
	/// then pops the chest.
	/// </summary>
	IEnumerator bolt()
	{
		m_anim.SetBool("Thunder", true);
		GameControl.Instance.Distinguish.OnGestureDistinguished -= GestureDown;
		yield return new WaitForSeconds(0.5F);
		StartCoroutine("StartDestroy");
	}
}
