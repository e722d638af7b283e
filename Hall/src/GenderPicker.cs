/*
 * A vertical wheel picker. Init creates one button per option, stacks them around the container
 * centre and aligns to the entry whose value equals curVal. While moving, each frame GetDistance
 * gives an offset from one of three phases: following the drag, coasting after release, then
 * aligning an item to y = 0. HandleMove shifts all items by that offset. CalculateEdge pulls the
 * list back when the first item falls below centre or the last rises above it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class GenderPicker : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public List<int> operateValueList;
    public int curValue;
    public int targetValue;

    public GameObject itemPrefab;
    public RectTransform container;

    private List<RectTransform> store;
    private List<UIText> textStore;

    public bool moveing { get { return draging || releasing || aligning; } }

    public bool draging = false;

    public bool releasing = false;

    public bool aligning = false;

    public float deltaPos = 0;

    public float speed = 0;

    public float movePos = 0;

    private const float StopSpeed = 2;


    private bool inited = false;
    
    public void Init(int curVal, List<string> operations, List<int> operateValues)
    {
        Debugger.Log("init " + curVal + "; " + operations.Count + "; "+ operateValues.Count);
        store = new List<RectTransform>();
        operateValueList = operateValues;
        textStore = new List<UIText>();
        for (int i = 0; i < operations.Count; i++)
        {
            var go = Object.Instantiate(itemPrefab, container);
            var rt = go.GetComponent<RectTransform>();
            store.Add(rt);
            var txt = go.GetComponentInChildren<UIText>();
            txt.text = operations[i];
            textStore.Add(txt);
            var val = i;
            go.GetComponent<UIButton>().onClick.RemoveAllListeners();
            go.GetComponent<UIButton>().onClick.AddListener(() =>
            {
                SelectItem(val);
            });
            // Centres the stack on y = 0 with index 0 on top: 3 items of height 100 sit at 100, 0
            // and -100.
            rt.anchoredPosition = new Vector2(0, (operations.Count * 0.5f - i - 0.5f) * rt.rect.height);
            go.SetActive(true);
        }
        // If curVal is not in operateValues, IndexOf gives -1 and alignment goes to the item
        // nearest the centre instead.
        SelectItem(operateValues.IndexOf(curVal));
        inited = true;
    }

    /// <summary>
    /// Used by Init and by item clicks: GetDistance then moves the list until this index is centred
    /// and sets curValue from it.
    /// </summary>
    private void SelectItem(int id)
    {
        targetValue = id;
        aligning = true;
    }

    private void Update()
    {
        if (!inited)
        {
            return;
        }
        if (!moveing)
        {
            return;
        }
        HandleMove(GetDistance());
    }

    private void HandleMove(float offset)
    {
        for (int i = 0; i < store.Count; i++)
        {
            store[i].anchoredPosition += new Vector2(0, offset);
            // Colours follow curValue, which only CalculateAlign changes, so the highlight
            // switches when an alignment picks an item, not during dragging.
            if (operateValueList[i] == curValue)
            {
                textStore[i].color = Color.black;
            }
            else
            {
                textStore[i].color = Color.grey;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        deltaPos = 0;
        draging = true;
        aligning = false;
        releasing = false;
        targetValue = -1;
    }

    public void OnDrag(PointerEventData eventData)
    {
        deltaPos = eventData.delta.y;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The last frame's delta becomes the starting speed for coasting.
        speed = eventData.delta.y;
        draging = false;
        releasing = true;
    }

    public float GetDistance()
    {
        float edge = CalculateEdge();

        if (draging)
        {
            movePos = deltaPos;
            deltaPos = 0;
            // Movement against the edge's pull, further past the end, is damped to 30%.
            if (edge != 0 && edge * movePos < 0)
            {
                movePos *= 0.3f;
            }
        }
        else if (releasing)
        {
            // Speed decays 10% per frame. Movement against the edge pull stops at once, and once
            // under StopSpeed (2) coasting gives way to aligning.
            speed = Mathf.Lerp(speed, 0, 0.1f);
            movePos = speed;
            if (edge != 0 && edge * movePos < 0)
            {
                movePos = 0;
            }
            if (Mathf.Abs(movePos) < StopSpeed)
            {
                releasing = false;
                aligning = true;
            }
        }
        else if (aligning)
        {
            // Past an edge, the list moves 80% of the remaining overshoot per frame, so edge 50
            // gives 40. Once that is under 2, it moves the rest and keeps aligning only if a
            // target item still needs centring.
            if (edge != 0)
            {
                movePos = Mathf.Lerp(edge, 0, 0.2f);
                if (Mathf.Abs(movePos) < StopSpeed)
                {
                    movePos = edge;
                    CalculateAlign();
                    aligning = targetValue != -1;
                }
            }
            else
            {
                // Otherwise it eases 80% of the way toward centring the target or nearest item,
                // then moves the last bit and clears the target.
                float offset = CalculateAlign();
                movePos = Mathf.Lerp(offset, 0, 0.2f);
                if (Mathf.Abs(movePos) < StopSpeed)
                {
                    movePos = offset;
                    aligning = false;
                    targetValue = -1;
                }
            }
        }
        return movePos;
    }

    private float CalculateEdge()
    {
        float offset1 = 0;
        float offset2 = 0;
        if (store[0].anchoredPosition.y >= 0)
        {
            offset1 = 0;
        }
        else
        {
            offset1 = -store[0].anchoredPosition.y;
        }
        if (store[store.Count - 1].anchoredPosition.y <= 0)
        {
            offset2 = 0;
        }
        else
        {
            offset2 = -store[store.Count - 1].anchoredPosition.y;
        }
        if (offset1 == 0 && offset2 == 0)
        {
            return 0;
        }
        
        // When only one end is past centre, its correction is returned; otherwise the smaller of
        // the two.
        if (offset1 * offset2 == 0)
        {
            return Mathf.Abs(offset1) > Mathf.Abs(offset2) ? offset1 : offset2;
        }
        else
        {
            return Mathf.Abs(offset1) > Mathf.Abs(offset2) ? offset2 : offset1;
        }
    }

    /// <summary>
    /// Returns the offset that brings the chosen item to y = 0 and sets curValue to its value.
    /// Without a target, it picks the item nearest the centre, with the lower index winning ties.
    /// </summary>
    private float CalculateAlign()
    {
        if (targetValue != -1)
        {
            curValue = operateValueList[targetValue];
            return -store[targetValue].anchoredPosition.y;
        }
        float offset = -store[0].anchoredPosition.y;
        curValue = operateValueList[0];
        for (int i = 0; i < store.Count; i++)
        {
            if (Mathf.Abs(store[i].anchoredPosition.y) < Mathf.Abs(offset))
            {
                offset = -store[i].anchoredPosition.y;
                curValue = operateValueList[i];
            }
            
        }
        return offset;
    }
}
