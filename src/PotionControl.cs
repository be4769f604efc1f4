using UnityEngine;

public class PotionControl : MonoBehaviour {
	Transform m_trans;
	Vector3 Dir;
	
	public float MoveSpeed;
	int IconIndex;
	string IconName;
	
	void Awake()
	{
		m_trans = transform;
	}
	
	public void InitValue(int dir)
	{
		if(dir == 0) {
			Dir = Vector3.right;
		}
		else {
			Dir = Vector3.left;
		}
		
		int random = Random.Range(0, GameControl.Instance.CanCreateItemIndex.Count);
		IconIndex = GameControl.Instance.CanCreateItemIndex[random];
		m_trans.FindChild("Icon").GetComponent<SpriteRenderer>().sprite = GameControl.Instance.BubbleIcons[IconIndex];
		IconName = GameControl.Instance.ItemNames[IconIndex];
		
		GameControl.Instance.Distinguish.OnGestureDistinguished += OnGestureDown;
	}
	
	void FixedUpdate()
	{
		m_trans.Translate(Dir * MoveSpeed * Time.deltaTime);
		
		if(Mathf.Abs(m_trans.position.x) >= 1f){
			GameControl.Instance.Distinguish.OnGestureDistinguished -= OnGestureDown;
			Destroy(gameObject);
		}
	}
	
	void OnGestureDown(string gesturename)
	{
		if(gesturename == IconName){
			GameControl.Instance.Distinguish.OnGestureDistinguished -= OnGestureDown;
			GameControl.Instance.UseItem(IconIndex);
			Destroy(gameObject);
		}
	}
}
