-- CommonData.bytes: the Common config tables that the hall reads (Common.Config.Conf*), with
-- their columns in the order each Create(DataTable) reads them; arrays are TEXT, as
-- SqliteUtil.GetArrayData parses them. The build makes start/StreamingAssets/CommonData.bytes
-- from this file (build/DataFile).
CREATE TABLE conf_AvatarParts (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    cloth_name INTEGER,
    prefab_name TEXT,
    icon TEXT,
    cloth_type TEXT,
    cloth_subtype INTEGER,
    mutex_subtype TEXT,
    currency_type INTEGER,
    cost INTEGER,
    cloth_gender INTEGER,
    grounding INTEGER,
    sortWeight INTEGER,
    suitID INTEGER,
    change_color TEXT,
    quality_level INTEGER,
    dis_part TEXT,
    act_id TEXT,
    act_effect TEXT,
    act_timeline TEXT,
    avatar_link_id TEXT,
    default_type INTEGER,
    bubbles_bg INTEGER,
    bubbles_text INTEGER,
    changeTextureEnable INTEGER,
    defaultChangeTexture TEXT,
    release_time TEXT,
    off_cost INTEGER,
    get_type INTEGER,
    get_tips TEXT
);
CREATE TABLE conf_Localize (
    sn INTEGER PRIMARY KEY,
    str TEXT,
    editor_name TEXT,
    editor_path TEXT
);
CREATE TABLE conf_Suit (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    makeup_name INTEGER,
    icon TEXT,
    avatarparts_list TEXT,
    currency_type INTEGER,
    cost INTEGER,
    cloth_gender INTEGER,
    quality_level INTEGER,
    grounding INTEGER,
    sortWeight INTEGER,
    act_id TEXT,
    release_time TEXT
);
CREATE TABLE conf_AvatarTabs (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    dis_icon_woman TEXT,
    open_icon_woman TEXT,
    dis_icon_man TEXT,
    open_icon_man TEXT,
    tab_type INTEGER,
    tab_order INTEGER,
    tab_gender INTEGER,
    show INTEGER,
    change_type INTEGER,
    cloth_list TEXT,
    defaultId TEXT,
    color_show INTEGER,
    cameraPos TEXT
);
CREATE TABLE conf_Makeup (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    makeup_name INTEGER,
    texture_name TEXT,
    icon TEXT,
    color_eye TEXT,
    color_mouth INTEGER,
    color_rouge TEXT,
    currency_type INTEGER,
    cost INTEGER,
    cloth_gender INTEGER,
    quality_level INTEGER,
    grounding INTEGER,
    sortWeight INTEGER,
    default_type INTEGER,
    release_time TEXT
);
CREATE TABLE conf_AvatarCharacter (
    sn INTEGER PRIMARY KEY,
    dis_icon TEXT,
    name TEXT,
    bodyRes TEXT,
    headRes TEXT,
    clothList TEXT,
    clothList_game TEXT,
    sortWeight INTEGER,
    editor_name TEXT,
    act_timeline TEXT,
    idel_clipname TEXT,
    act_id TEXT,
    act_effect TEXT,
    bgname INTEGER,
    new_days INTEGER,
    upload_time INTEGER,
    show_inshop INTEGER,
    show_hideUI INTEGER
);
CREATE TABLE conf_AvatarBG (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    background_name INTEGER,
    prefab_name TEXT,
    icon TEXT,
    effect_name TEXT,
    currency_type INTEGER,
    cost INTEGER,
    isDefault INTEGER,
    "order" INTEGER,
    angle TEXT,
    position TEXT,
    scale REAL,
    grounding INTEGER,
    sortWeight INTEGER
);
CREATE TABLE conf_ChangeColor (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    color_UI TEXT,
    color TEXT,
    intensity REAL
);
CREATE TABLE conf_QualityType (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    quality_icon TEXT,
    quality_name INTEGER,
    quality_frame TEXT,
    drawPrizeQualityTag TEXT
);
CREATE TABLE conf_AvatarAni (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    change_act TEXT,
    act_time REAL
);
CREATE TABLE conf_Face (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    "key" TEXT,
    value INTEGER,
    sortWeight INTEGER,
    release_time TEXT
);
CREATE TABLE conf_AvatarLink (
    sn INTEGER PRIMARY KEY,
    editor_name TEXT,
    prefab_name TEXT,
    root_name TEXT,
    angle TEXT
);
CREATE TABLE conf_AvatarCameraPos (
    sn INTEGER PRIMARY KEY,
    tips TEXT,
    pos_name TEXT,
    fov REAL
);
CREATE TABLE conf_Param (
    sn INTEGER PRIMARY KEY,
    value TEXT
);
CREATE TABLE conf_LotteryAvatarClothes (
    sn INTEGER PRIMARY KEY,
    positionID INTEGER,
    rewardName TEXT,
    qualityLevel INTEGER,
    gender INTEGER,
    rewardType TEXT,
    comment TEXT,
    rewardPoolID TEXT,
    rewardPoolTotalAmount INTEGER,
    realPrice REAL,
    combo INTEGER,
    tryOnRequest INTEGER,
    bonusReward INTEGER,
    rewardPercentage REAL,
    draft TEXT,
    rewardIconID TEXT
);
