/*
 * Scrolls a background sprite right at RollSpeed each physics step. Once it passes EndX it spawns
 * one copy of PrefabSprite at CreateX under the same parent and scale, and it destroys itself past
 * DestroyX.
 */
using UnityEngine;

public class HorizontalScroll : MonoBehaviour {
	public float RollSpeed;
	private Transform m_trans;
	
	public GameObject PrefabSprite;
	
	public float StartX;
	public float EndX;
	public float CreateX;
	public float DestroyX;
	
	/// <summary>
	/// Makes sure only one copy is spawned per instance.
	/// </summary>
	bool Created;
	
	void Start () {
		m_trans = transform;
	}
	
	void FixedUpdate () {
		m_trans.Translate(Vector3.right * RollSpeed * Time.deltaTime);
		
		if(!Created){
			if(m_trans.localPosition.x > EndX){
				GameObject obj = Instantiate(PrefabSprite, Vector3.zero, m_trans.rotation) as GameObject;
				
				obj.transform.parent = m_trans.parent;
				obj.transform.localScale = m_trans.localScale;
				obj.transform.localPosition = new Vector3(CreateX, m_trans.localPosition.y, 0F);
				
				Created = true;
			}
		}
		
		if(m_trans.localPosition.x > DestroyX){
			Destroy(gameObject);
		}
	}
}
