/*
 * Draws a finger trail as a chain of sprite dots while the game is playing, removes finished
 * strokes after each release, and passes recognized gesture names to subscribers. Update turns
 * each moved touch of the first finger into dots under the LinePos object. On GameControl's
 * MouseUp, AddPointNum records the current dot count, then DestroyLinePoint starts a coroutine
 * that removes the oldest recorded stroke 0.2 s later. OnCustomGesture hands the recognized
 * template's name to the OnGestureDistinguished event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisTinguish : MonoBehaviour
{
    //绘制的点(是点所以手指略粗没关系)

    private Vector3 CurrentTouchPos;//当前点
    private Vector3 NextTouchPos; //下个点
    /// <summary>
    /// Time accumulated while the current stroke moves. Zero means the next moved touch is the
    /// stroke's first point, and DestroyLine resets it to zero.
    /// </summary>
    private float Timer;
    public delegate void EventHandler(string name);//委托 （delegate/event）
    public event EventHandler OnGestureDistinguished;  //事件
    public GameObject LinePrefab;//线段预制体
    private Transform LinePos; //绘制的线的位置
    private Vector3 CreatePos; //创建的位置
    private float Distance;
    private Vector3 LineDir;
    private float PointWidth;
    /// <summary>
    /// Dot counts recorded at each release, oldest first. Each entry counts children of LinePos
    /// from the first child, so DestroyLine subtracts the removed dots from the remaining entries.
    /// </summary>
    private List<int> PointNum;
    private int currentnum;

    void Start()
    {
        Timer = 0;//定时器置零
        LinePos = GameObject.FindGameObjectWithTag("LinePos").transform;
        // Dot spacing equals the prefab sprite's world width, so dots placed one width apart meet
        // edge to edge.
        PointWidth = LinePrefab.GetComponent<SpriteRenderer>().bounds.size.x;//获取点的宽度
        PointNum = new List<int>();
        // AddPointNum is subscribed before DestroyLinePoint, so this release's count is already in
        // PointNum when the removal coroutine starts.
        GameControl.Instance.MouseUp += AddPointNum;
        GameControl.Instance.MouseUp += DestroyLinePoint;//清除所有绘制的点
    }

    void Update()
    {
        if (GameControl.gamestate == GameState.Playing)
        {
            if(Input.touchCount>0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if (Timer == 0)//若为第一个点
                    {
                        CurrentTouchPos = UICamera.currentCamera.ScreenToWorldPoint(Input.GetTouch(0).position);

                        CurrentTouchPos.z = 0;
                    }

                    else
                    {

                        NextTouchPos = UICamera.currentCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
                        NextTouchPos.z = 0;
                        if (NextTouchPos != CurrentTouchPos)
                        {
                            Distance = Vector3.Distance(NextTouchPos, CurrentTouchPos);
                            //获取两点距离
                            float Num = Distance / PointWidth;
                            //获取两点距离内绘制的点数
                            if (Num <= 1)//为实现防抖动，使用触屏间隔小于点宽的直接取两点间的中点绘制
                            {
                                // A gap of up to one dot width gets a single dot at the midpoint,
                                // so small jitters do not stack several dots.
                                CreatePos = (NextTouchPos + CurrentTouchPos) * 0.5f;
                                GameObject newObj= Instantiate(LinePrefab, CreatePos, Quaternion.identity) as GameObject;
                                newObj.transform.parent = LinePos;
                                currentnum++;
                            }
                            else
                            {
                                LineDir = (NextTouchPos - CurrentTouchPos).normalized;
                                //获取线段方向
                                Vector3 Pos1 = CurrentTouchPos + LineDir * PointWidth / 2;//两点位置由当前位置开始到连续线段的第一个和最后一个点
                                // Pos1 and Pos2 are the centres of the first and last dots, each
                                // half a width in from the segment end. For example, width 0.1 and
                                // distance 0.3 give Num 3, with dots at 0.05, 0.15 and 0.25 along
                                // LineDir for Lerp t of 0, 0.5 and 1.
                                Vector3 Pos2 = CurrentTouchPos + LineDir * ((Num - 1) * PointWidth + PointWidth / 2);
                                for (int i = 0; i < Num; i++)
                                {
                                    CreatePos = Vector3.Lerp(Pos1, Pos2, i / (Num - 1));
                                    //Lerp简单理解为两点间的插值
                                    GameObject newObj = Instantiate(LinePrefab, CreatePos, Quaternion.identity) as GameObject;
                                    newObj.transform.parent = LinePos;
                                    currentnum++;
                                }
                            }
                        }
                        // The new point becomes the start of the next segment, whether or not any
                        // dots were drawn.
                        CurrentTouchPos = NextTouchPos;//当前点变为原先点
                    }
                    Timer += Time.deltaTime;
                }
            }
        }
    }
    /// <summary>
    /// 记录松手时还在的点数（含未消除的前几笔），DestroyLine 每次从前面消除一笔
    /// </summary>
    /// 
    void AddPointNum()
    {
        PointNum.Add(LinePos.childCount);
    }

    /// <summary>
    /// 图形识别后调用，传入名字
    /// </summary>
    /// <param name="gestures"></param>
    void OnCustomGesture(PointCloudGesture gestures)

    {
        Debug.Log(gestures.RecognizedTemplate.name);
        _OnGestureDistinguished(gestures.RecognizedTemplate.name);
    }

    void DestroyLinePoint()
    {
        StartCoroutine("DestroyLine");
        //消除绘制的点
    }

    IEnumerator DestroyLine()
    {
        currentnum = 0;
        Timer = 0;
        yield return new WaitForSeconds(0.2f);
        // Example: strokes of 10 and 6 dots released before the first removal leave PointNum as
        // [10, 16]. This pass destroys children 0 to 9 and turns the list into [6].
        int LineNum = PointNum[0];
        for (int i = 0; i < LineNum; i++)
        {
            // Destroy takes effect at the end of the frame, so child indices stay stable during
            // this loop.
            Destroy(LinePos.GetChild(i).gameObject);
        }
        PointNum.RemoveAt(0);
        if (PointNum.Count > 0)
        {
            for (int i = 0; i < PointNum.Count; i++)
            {
                PointNum[i] -= LineNum;
            }
        }

    }

    void _OnGestureDistinguished(string name)
    {
        if (OnGestureDistinguished != null)
        {
            OnGestureDistinguished(name);//要被触发的方法即为 OnGestureDistinguished
        }
    }
}
