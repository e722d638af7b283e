/*
 * Follows Obj in the XY plane at Speed units per second while keeping its own z. Movement starts
 * once the gap on either axis exceeds FollowDis. It stops when both axes land on the target in the
 * same frame.
 */
using UnityEngine;

public class TrialMove2Obj : MonoBehaviour
{
    public float FollowDis = 0.1f;
    public float Speed = 1;

    private bool isMove = false;
    public Transform Obj;

    void Awake()
    {
       
    }
    void Update()
    {
        if (Obj != null)
        {
            Vector3 Target = new Vector3(Obj.position.x,Obj.position.y, transform.position.z);

            Vector3 dis = Target - transform.position;
           
            Vector3 Dir = dis.normalized * Speed;
            if (!isMove)
            {
                if (Mathf.Abs(dis.x) > FollowDis || Mathf.Abs(dis.y) > FollowDis)
                {
                    isMove = true;
                }
            }
            else
            {
                int width = 0;
                float DirX = transform.position.x + Dir.x * Time.deltaTime;
                // An axis snaps to the target when the remaining gap fits within one step. For
                // example, with Speed 1, deltaTime 0.02 and direction (0.6, 0.8), x snaps once its
                // gap is at most 0.012.
                if (Mathf.Abs(transform.position.x - Obj.position.x) <= Mathf.Abs(Dir.x) * Time.deltaTime)
                {
                    DirX = Obj.position.x;
                    width++;
                }
                float DirY = transform.position.y + Dir.y * Time.deltaTime;
                if (Mathf.Abs(transform.position.y - Obj.position.y) <= Mathf.Abs(Dir.y) * Time.deltaTime)
                {
                    DirY = Obj.position.y;
                   width++;
                }
                transform.position = new Vector3(DirX, DirY, transform.position.z);
              
                if (width >= 2) { isMove = false; }
            }
        }
    }
}
