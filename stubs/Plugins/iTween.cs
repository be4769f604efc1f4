// Stand-in for the iTween plug-in: MoveTo along a path at a steady speed, then the oncomplete message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Vector3[] path;
	float speed;
	int next;
	string oncomplete;
	GameObject oncompletetarget;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.path = (Vector3[])args["path"];
		tween.speed = (float)args["speed"];
		tween.oncomplete = (string)args["oncomplete"];
		tween.oncompletetarget = (GameObject)args["oncompletetarget"];
	}

	void Update()
	{
		float left = speed * Time.deltaTime;
		while (next < path.Length && left > 0)
		{
			Vector3 offset = path[next] - transform.position;
			if (offset.magnitude > left)
			{
				transform.position += offset.normalized * left;
				return;
			}
			transform.position = path[next++];
			left -= offset.magnitude;
		}
		if (next == path.Length)
		{
			enabled = false;
			oncompletetarget.SendMessage(oncomplete, null);
		}
	}
}
