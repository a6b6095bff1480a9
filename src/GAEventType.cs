/*
 * Holds a set of string identifiers as public static fields, with no methods and no logic of its
 * own. Most fields are set to a literal identical to the field's own name. The Ladder_* fields
 * from Ladder_iron_up to Ladder_down have no initializer and start as null. Several *_cishu fields
 * near the end hold a value without that suffix. Each value is a plain string, the same type the
 * UmengUtils send methods take as an event id.
 */
using UnityEngine;

/// <summary>
/// The class has only static fields and no methods, so an instance would carry nothing; members are
/// read through the type name, e.g. GAEventType.PLAYSTART yields "PLAYSTART".
/// </summary>
public class GAEventType {
    /// <summary>
    /// These fields are static but neither const nor readonly. Any code can overwrite one at
    /// runtime, and every later reader then sees the new value. Because they are not constants,
    /// they cannot serve as switch case labels or attribute arguments. The literal, not the field
    /// name, is the text a caller passes on, so renaming a field keeps its value while editing the
    /// literal changes it.
    /// </summary>
    public static string VipSubscribe = "VipSubscribe";
    public static string Pay_Success = "Pay_Success";
    public static string UI_Tap_voiceon = "UI_Tap_voiceon";
    public static string UI_Tap_voiceoff = "UI_Tap_voiceoff";
    public static string UI_Tap_ladder = "UI_Tap_ladder";
    public static string UI_Tap_ladder_complete = "UI_Tap_ladder_complete";
    public static string Share_Complete = "Share_Complete";
    /// <summary>
    /// Ladder_iron_up through Ladder_down hold null until some code assigns them. If one is passed
    /// to UmengUtils.SendFirstMessageByID while still null, the PlayerPrefs key collapses to
    /// "UmengFirst_" plus app_bundleVersion, because C# string concatenation treats null as empty.
    /// </summary>
    public static string Ladder_iron_up;
    public static string Ladder_iron_stay;
    public static string Ladder_up;
    public static string Ladder_stay;
    public static string Ladder_down;
    /// <summary>
    /// The advertisement load fields come in _START/_END pairs, one pair for the JSON step and one
    /// for the resource step; nothing in this class links or orders the two halves of a pair.
    /// </summary>
    public static string ADVERTISEMENTLOADJSON_START = "ADVERTISEMENTLOADJSON_START";
    public static string ADVERTISEMENTLOADJSON_END = "ADVERTISEMENTLOADJSON_END";
    public static string ADVERTISEMENTLOADRES_START= "ADVERTISEMENTLOADRES_START";
    public static string ADVERTISEMENTLOADRES_END = "ADVERTISEMENTLOADRES_END";
    public static string ADVERTISEMENTCANSHOW = "ADVERTISEMENTCANSHOW";
    public static string ADVERTISEMENTSUCCESS = "ADVERTISEMENTSUCCESS";
    public static string ADVERTISEMENTCLICK = "ADVERTISEMENTCLICK";
    public static string ADVERTISEMENTCLOSE = "ADVERTISEMENTCLOSE";
    public static string PLAYSTART = "PLAYSTART";
    public static string PLAYFINISH = "PLAYFINISH";
    public static string SCORE = "SCORE";
    public static string COMMENT = "COMMENT";
    public static string TIMEINTERVAL = "TIMEINTERVAL";
    public static string DIEMAPID = "DIEMAPID";
    public static string SHARESUCCESS = "SHARESUCCESS";
    public static string AddToCart = "AddToCart";
    public static string SHOWADS = "SHOWADS";
    public static string SHOW_VIEO_ADS = "SHOW_VIEO_ADS";
    public static string VIEO_ADS_FINISH = "VIEO_ADS_FINISH";
    public static string RESOLVE_ROLE_SUCCESS = "RESOLVE_ROLE_SUCCESS";
    public static string NextDay_Gift_CanGet = "NextDay_Gift_CanGet";
    public static string Get_NextDay_Gift = "Get_NextDay_Gift";
    public static string SHOWRESPAWN = "SHOWRESPAWN";
    public static string VIEWRESPAWNADS = "VIEWRESPAWNADS";
    public static string WATCHSETTLEVIDEO = "WATCHSETTLEVIDEO";
    /// <summary>
    /// From here the lowercase identifiers are kept exactly as written; each value repeats its
    /// identifier character for character.
    /// </summary>
    public static string shanping = "shanping";
    public static string jinruzhuye = "jinruzhuye";
    public static string waiguan = "waiguan";
    public static string yongwaiguan = "yongwaiguan";
    public static string gaofen = "gaofen";
    public static string fuhuoUI = "fuhuoUI";
    public static string fuhuoOK = "fuhuoOK";
    public static string mianguanggao = "mianguanggao";
    public static string dianjimianguanggao = "dianjimianguanggao";
    public static string jiesuanshipin = "jiesuanshipin";
    public static string fenxiang = "fenxiang";
    public static string diaizhuyeci = "diaizhuyeci";
    public static string chonglaici = "chonglaici";
    public static string richangdiankai = "richangdiankai";
    public static string denglujiangli = "denglujiangli";

    public static string wanchengrichang = "wanchengrichang";
    public static string lingqurichang = "lingqurichang";
    public static string shipinjinbi = "shipinjinbi";
    public static string teshubi = "teshubi";
    public static string xingxiangshu = "xingxiangshu";
    public static string huodong = "huodong";
    public static string zhanshijiesuanshipin = "zhanshijiesuanshipin";
    public static string huadongxuanren = "huadongxuanren";

    /// <summary>
    /// First_StartGame and First_LoginGame are ordinary strings; nothing in them limits how often
    /// they are sent. Sending once per bundle version comes from UmengUtils.SendFirstMessageByID,
    /// which records a PlayerPrefs flag keyed on "UmengFirst_" + id + app_bundleVersion, e.g.
    /// "UmengFirst_First_StartGame" followed by the version text.
    /// </summary>
    public static string First_StartGame = "First_StartGame";
    public static string First_LoginGame = "First_LoginGame";
    public static string Day_waiguanduli = "Day_waiguanduli";
    public static string waiguanduli = "waiguanduli";
    public static string Day_gaofen = "Day_gaofen";
    public static string dianjishipinfuhuo = "dianjishipinfuhuo";
    /// <summary>
    /// The fields ending in 2 (fuhuoUI2, fuhuoOK2, jinbiUI2 and others) are separate literals from
    /// their unsuffixed twins, so any string comparison treats each pair as two unrelated keys.
    /// </summary>
    public static string fuhuoUI2 = "fuhuoUI2";
    public static string fuhuoOK2 = "fuhuoOK2";
    public static string tanchujinbi = "tanchujinbi";
    public static string dianjijinbi = "dianjijinbi";
    public static string jinbichenggong = "jinbichenggong";
    public static string jinbiUI = "jinbiUI";
    public static string jinbiUI2 = "jinbiUI2";
    public static string jinbiOK = "jinbiOK";
    public static string jinbiOK2 = "jinbiOK2";
    public static string dianjijiesuanshipin = "dianjijiesuanshipin";
    public static string chenggongjiesuanshipin = "chenggongjiesuanshipin";
    public static string fenxiangchenggong = "fenxiangchenggong";
    public static string shoutancishu = "shoutancishu";
    public static string shoutanlingqu = "shoutanlingqu";
    public static string PLAYFINISHduli = "PLAYFINISHduli";
    public static string jiesuanlingqurenwu = "jiesuanlingqurenwu";
    public static string doajushiyong = "doajushiyong";
    public static string goumaidaoju = "goumaidaoju";
    public static string daojushipin = "daojushipin";
    /// <summary>
    /// The gold_ fields here and the star_ fields further down differ only in their numeric suffix.
    /// Each is its own literal, so an amount with no field, such as 300, has no matching key;
    /// building "gold_" + 300 would give "gold_300", which none of these fields hold.
    /// </summary>
    public static string gold_50 = "gold_50";
    public static string gold_100 = "gold_100";
    public static string gold_200 = "gold_200";
    public static string gold_500 = "gold_500";
    public static string gold_1000 = "gold_1000";
    public static string gold_2000 = "gold_2000";
    public static string xianshidaojushipin = "xianshidaojushipin";
    public static string dianjidaojushipin = "dianjidaojushipin";
    public static string chenggongdaojushipin = "chenggongdaojushipin";
    public static string xianshimianguanggao2 = "xianshimianguanggao2";
    public static string dianjimianguanggao2 = "dianjimianguanggao2";
    public static string libaoshoucidianji = "libaoshoucidianji";
    public static string libaoshoucichenggong = "libaoshoucichenggong";
    public static string libaoshoucidianji2 = "libaoshoucidianji2";
    public static string libaoshoucichenggong2 = "libaoshoucichenggong2";
    public static string libaozaicidianji = "libaozaicidianji";
    public static string libaozaicichenggong = "libaozaicichenggong";
    public static string libaozaicidianji2 = "libaozaicidianji2";
    public static string libaozaicichenggong2 = "libaozaicichenggong2";
    public static string libaoshoucilingqu = "libaoshoucilingqu";
    public static string libaoshoucifangqi = "libaoshoucifangqi";
    public static string libaozaicilingqu = "libaozaicilingqu";
    public static string libaozaicifangqi = "libaozaicifangqi";
    public static string shiyongjueseid = "shiyongjueseid";

      /// <summary>
      /// The theme_ fields start lowercase while Theme_try and the other Theme_ fields below start
      /// with a capital. C# string equality is case-sensitive by default, so a key from one family
      /// never equals a key from the other.
      /// </summary>
      public static string theme_btn_left_click = "theme_btn_left_click";
      public static string theme_btn_right_click = "theme_btn_right_click";

      public static string theme_try_video_click = "theme_try_video_click";
      public static string theme_try_video_complete = "theme_try_video_complete";

      public static string theme_unlock_star = "theme_unlock_star";

      public static string theme_start_point = "theme_start_point";
      public static string theme_start_point1 = "theme_start_point1";
      public static string slide_role = "slide_role";

      public static string star_50 = "star_50";
      public static string star_100 = "star_100";
      public static string star_200 = "star_200";
      public static string star_500 = "star_500";
      public static string star_1000 = "star_1000";
      public static string star_2000 = "star_2000";

      public static string theme_ViewVideo = "theme_ViewVideo";
      public static string theme_ViewVideo_Succs = "theme_ViewVideo_Succs";

      /// <summary>
      /// Each play_game_ field is a fixed literal; nothing here derives a key from a play count, so
      /// a count without its own field has no key.
      /// </summary>
      public static string play_game_3 = "play_game_3";
      public static string play_game_5 = "play_game_5";
      public static string play_game_6 = "play_game_6";
      public static string play_game_100 = "play_game_100";

      public static string UI_Slide_Main = "UI_Slide_Main";

      public static string UI_Slide_Role = "UI_Slide_Role";
      public static string UI_Tap_Home = "UI_Tap_Home";
      public static string UI_Tap_Role = "UI_Tap_Role";
      public static string UI_Tap_Mall = "UI_Tap_Mall";
      public static string UI_Tap_Ranking = "UI_Tap_Ranking";
      public static string UI_Tap_Theme = "UI_Tap_Theme";
      public static string UI_Tap_Option = "UI_Tap_Option";

      public static string UI_Tap_EmptyBox = "UI_Tap_EmptyBox";
      public static string UI_Tap_Box = "UI_Tap_Box";
      public static string UI_Tap_UnlockBox = "UI_Tap_UnlockBox";

      public static string UI_Tap_Role_RoleIcon = "UI_Tap_Role_RoleIcon";

      public static string VIDEO_BoxTime = "VIDEO_BoxTime";
      public static string VIDEO_BoxTime_complete = "VIDEO_BoxTime_complete";

      public static string UI_Tap_DiamondOpenBox = "UI_Tap_DiamondOpenBox";
      public static string Diamond_OpenBox = "Diamond_OpenBox";

      public static string UI_Tap_Role_NormalSkill = "UI_Tap_Role_NormalSkill";
      public static string UI_Tap_Role_SpecalSkill = "UI_Tap_Role_SpecalSkill";
      public static string UI_Tap_Role_LevelUp = "UI_Tap_Role_LevelUp";
      public static string UI_Tap_Role_StandBy = "UI_Tap_Role_StandBy";
      public static string UI_Tap_Role_Battle = "UI_Tap_Role_Battle";
      public static string UI_Tap_Role_Pieces = "UI_Tap_Role_Pieces";

      public static string VIDEO_200Star = "VIDEO_200Star";
      public static string VIDEO_200Star_complete = "VIDEO_200Star_complete";
      public static string Buy_NoAds = "Buy_NoAds";
      public static string UI_NoAds = "UI_NoAds";

      public static string Share_End = "Share_End";
      public static string UI_End_Box = "UI_End_Box";
      public static string Diamond_QuickOpenBox = "Diamond_QuickOpenBox";

      public static string Role_Compose = "Role_Compose";

      public static string Revive_VIDEO = "Revive_VIDEO";
      public static string Revive_Star = "Revive_Star";
      public static string Revive_Free = "Revive_Free";

      public static string Item_DoubleGold = "Item_DoubleGold";
      public static string Item_DoubleScore = "Item_DoubleScore";
      public static string Item_Shield = "Item_Shield";
      public static string Item_Dash = "Item_Dash";

      public static string Role_Levelup = "Role_Levelup";

      public static string UI_Slide_Theme = "UI_Slide_Theme";

      public static string UI_Slide_Store = "UI_Slide_Store";
      public static string Store_buygift = "Store_buygift";
      public static string UI_Store_buygift = "UI_Store_buygift";
      public static string Store_diamond = "Store_diamond";
      public static string UI_Store_diamond = "UI_Store_diamond";
      public static string Store_gold = "Store_gold";
      public static string UI_Store_gold = "UI_Store_gold";

      public static string Theme_try = "Theme_try";
      public static string Theme_try_complete = "Theme_try_complete";
      public static string Theme_gamestart = "Theme_gamestart";
      public static string Theme_unlock = "Theme_unlock";
      public static string Theme_videogold = "Theme_videogold";
      public static string Theme_videogold_complete = "Theme_videogold_complete";

      public static string UI_Score_AD = "UI_Score_AD";
      public static string Score_AD = "Score_AD";

      /// <summary>
      /// The three FPS fields are only labels. Nothing in this class decides which one a frame rate
      /// maps to. Since 30 and 50 each appear in two names, the caller's comparison decides where a
      /// rate of exactly 30 or 50 lands.
      /// </summary>
      public static string FPS_0_30 = "FPS_0_30";
      public static string FPS_30_50 = "FPS_30_50";
      public static string FPS_50_Up = "FPS_50_Up";

      public static string PayError = "PayError";

      /// <summary>
      /// Turntable_ ends in an underscore, unlike the other values. If a suffix is appended, as in
      /// "Turntable_" + "3", the result is "Turntable_3"; sent unchanged, it is just the bare text
      /// with the trailing underscore.
      /// </summary>
      public static string Turntable_ = "Turntable_";

      public static string Store_StarterPack_Show = "Store_StarterPack_Show";
      public static string UI_Store_StarterPack_Buy = "UI_Store_StarterPack_Buy";
      public static string Store_StarterPack = "Store_StarterPack";
      public static string VIDEO_5Diamond = "VIDEO_5Diamond";
      public static string VIDEO_5Diamond_complete = "VIDEO_5Diamond_complete";

      public static string Ladder_Instant = "Ladder_Instant";
      public static string UI_Slide_LadderInstant = "UI_Slide_LadderInstant";

      public static string UI_Tap_ScoreRestart = "UI_Tap_ScoreRestart";
      public static string UI_Tap_ScoreHome = "UI_Tap_ScoreHome";

      public static string Revive_Diamond = "Revive_Diamond";

      public static string Store_DiamondRandomBox = "Store_DiamondRandomBox";

      public static string Play_Game = "Play_Game";
      /// <summary>
      /// The letters XXX are part of the value; nothing in this class substitutes a number. A
      /// per-level key needs the caller to replace them, e.g. Level_XXX_Arrive.Replace("XXX", "12")
      /// gives "Level_12_Arrive". Sending the field unchanged gives the same fixed key for every
      /// level.
      /// </summary>
      public static string Level_XXX_Arrive = "Level_XXX_Arrive";//到达关卡XXX
      public static string Level_XXX_Dead = "Level_XXX_Dead";//在关卡XXX死亡
      public static string Play_HighScore = "Play_HighScore";
      /// <summary>
      /// Chapter_XXX_Complete and Chapter_XXX_Play carry the same literal XXX placeholder as the
      /// level fields, so the same replacement is needed to get a per-chapter key.
      /// </summary>
      public static string Chapter_XXX_Complete = "Chapter_XXX_Complete";
      public static string Chapter_XXX_Dead = "Chapter_XXX_Dead";//在章节XXX（XXX为100的整数）死亡
      public static string Chapter_XXX_Play = "Chapter_XXX_Play";
      public static string campaign = "campaign";
      public static string campaign_id = "campaign_id";
      public static string ad_Interstitial_Iap = "ad_Interstitial_Iap";

      /// <summary>
      /// The guanqia_ fields come in parallel _cishu and _renshu variants for jinru, siwang and
      /// tongguo. The two _wujindu fields below extend only the siwang pair.
      /// </summary>
      public static string guanqia_jinru_cishu = "guanqia_jinru_cishu";
      public static string guanqia_siwang_cishu = "guanqia_siwang_cishu";
      public static string guanqia_tongguo_cishu = "guanqia_tongguo_cishu";
      public static string guanqia_jinru_renshu = "guanqia_jinru_renshu";
      public static string guanqia_siwang_renshu = "guanqia_siwang_renshu";
      public static string guanqia_tongguo_renshu = "guanqia_tongguo_renshu";

      public static string guanqia_siwang_cishu_wujindu = "guanqia_siwang_cishu_wujindu";
      public static string guanqia_siwang_renshu_wujindu = "guanqia_siwang_renshu_wujindu";

      public static string MyAttributionHandler = "MyAttributionHandler";
      public static string guanqia_jindu = "guanqia_jindu";
      public static string guanqia_jindu_shijian = "guanqia_jindu_shijian";
      public static string Store_ItemPack_Show = "Store_ItemPack_Show";
      public static string Store_ItemPack_Tap = "Store_ItemPack_Tap";
      public static string Store_ItemPack_Buy = "Store_ItemPack_Buy";
      public static string Store_PopGift_Buy = "Store_PopGift_Buy";

      public static  string Item_Use = "Item_Use";
     public static string Crown_First_Get = "Crown_First_Get";
      public static string VIDEO_TOOLS = "VIDEO_TOOLS";
      public static string video_GetRole = "video_GetRole";

      /// <summary>
      /// Unlike the _renshu fields beside it, this _cishu field's value drops the suffix:
      /// UI_xinjiaoui_cishu holds "UI_xinjiaoui". The same holds for the xinjiaouiling,
      /// shiyongjiaose, shiyongok, dakaiciri and ciriok _cishu fields. A search for the field
      /// name's full text will not find the value these fields carry.
      /// </summary>
      public static string UI_xinjiaoui_cishu = "UI_xinjiaoui";
      public static string UI_xinjiaoui_renshu = "UI_xinjiaoui_renshu";
      public static string UI_xinjiaouiling_cishu = "UI_xinjiaouiling";
      public static string UI_xinjiaouiling_renshu = "UI_xinjiaouiling_renshu";
      public static string UI_shiyongjiaose_cishu = "UI_shiyongjiaose";
      public static string UI_shiyongjiaose_renshu = "UI_shiyongjiaose_renshu";
      public static string UI_shiyongok_cishu = "UI_shiyongok";
      public static string UI_shiyongok_renshu = "UI_shiyongok_renshu";
      public static string UI_dakaiciri_cishu = "UI_dakaiciri";
      public static string UI_dakaiciri_renshu = "UI_dakaiciri_renshu";
      public static string UI_ciriok_cishu = "UI_ciriok";
      public static string UI_ciriok_renshu = "UI_ciriok_renshu";
      public static string UI_zuanshifuhuo = "UI_zuanshifuhuo";
      public static string UI_zuanshifuhuook = "UI_zuanshifuhuook";
      /// <summary>
      /// UI_shipinchoujiangok is declared before UI_shipinchoujiang. Static initializer order
      /// matters only when one field reads another; every initializer in this class is a literal,
      /// so the order of declarations has no effect on any value.
      /// </summary>
      public static string UI_shipinchoujiangok= "UI_shipinchoujiangok";
      public static string UI_shipinchoujiang = "UI_shipinchoujiang";
}
