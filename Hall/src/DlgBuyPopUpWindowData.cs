/*
 * Plain data holder for a purchase pop-up: titles, pay type, id, icon, texts for an empty-balance
 * case, state, intro, duration, an animation address, and attr and moneyList, which stay null
 * until filled.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class DlgBuyPopUpWindowData {
    public string payTypeTitle;
    public string typeTitle;
    public string title;
    public string type;
    public int payType;
    public int id;
    public string icon;
    public string money_empty_title;
    public string money_empty_url;
    public string vipTitle;
    public int state;
    public string intro;
    public int timelength;
    public int userPropId;
    public string svgaApp;
    public List<object> attr = null;
    public List<MoneyList> moneyList = null;
}
