/*
 * DoMove turns this object so its up axis faces a target point and starts the move. Update then
 * steps toward the target at Speed units per second, snapping each axis once its gap fits in one
 * step. Movement stops on the frame after both gaps fall under 0.0001.
 */
using UnityEngine;

public class TrialMove2Pos : MonoBehaviour
{
    public float Speed = 1;

    private bool isMove = false;
    public Vector3 TPos;

    public void DoMove(Vector3 V)
    {
        TPos = new Vector3(V.x,V.y, transform.position.z);

        Vector3 CurDis = transform.position - TPos;
        Vector3 CurDir = CurDis.normalized;
        // CurDir points from the target back to this object, and Vector3.Angle returns 0 to 180
        // degrees. A target straight above gives 180 - 180 = 0, and a target to the right gives
        // 180 + 90 = 270.
        if (CurDir.x <0.0f)
        {
            transform.eulerAngles = new Vector3(0, 0, 180 + Vector3.Angle(Vector3.up, CurDir));
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 180 - Vector3.Angle(Vector3.up, CurDir));
        }
  
        isMove = true;
    }
    void Update()
    {
        if (isMove)
        {
            Vector3 Dis = TPos - transform.position;
            Vector3 Dir = Dis.normalized * Speed;

            if (Mathf.Abs(Dis.x) <= 0.0001f && Mathf.Abs(Dis.y) < 0.0001f)
            {
                isMove = false;
            }
            else
            {
                float DirX = transform.position.x + Dir.x * Time.deltaTime;
                if (Mathf.Abs(transform.position.x - TPos.x) <= Mathf.Abs(Dir.x) * Time.deltaTime)
                {
                    DirX = TPos.x;
                }
                float DirY = transform.position.y + Dir.y * Time.deltaTime;
                if (Mathf.Abs(transform.position.y - TPos.y) <= Mathf.Abs(Dir.y) * Time.deltaTime)
                {
                    DirY = TPos.y;
                }
                transform.position = new Vector3(DirX, DirY, transform.position.z);
            }
        }
    }
}
