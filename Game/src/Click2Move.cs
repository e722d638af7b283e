/*
 * On left mouse release, casts a ray from this camera through the cursor for up to 200.1 units and
 * passes the hit point to Obj's DoMove.
 */
using UnityEngine;

public class Click2Move : MonoBehaviour {

    public TrialMove2Pos Obj;
    
    private Camera m_Cam;

	// Use this for initialization
	void Awake () {
	    m_Cam = gameObject.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButtonUp(0))
        {
            RaycastHit hit;

            Vector2 mos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
           Physics.Raycast(m_Cam.ScreenPointToRay(mos), out hit, 200.1f);
            // A missed ray leaves hit at its default value, so a null collider means nothing was
            // hit.
            if(hit.collider != null && hit.collider.gameObject != null)
            {
                if(Obj != null)
                {
                    Obj.DoMove(hit.point);
                }
            }
        }
	}
}
