/*
 * Inspector references for one reward entry in a box opening view. It has separate object groups
 * for part progress, gems and stars, and callers set the values.
 */
using UnityEngine;

public class BoxDetailItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel numLabel;
    //解锁侧滑窗口
    public GameObject OpenBox_Parts;           //部件
    public GameObject OpenBox_Money_Diamond;   //宝石
    public GameObject OpenBox_Money_Stars;     //星星
    public UISprite part_process_sprite;        //部件进度
    public UILabel part_num_label;              //部件数量
    public UILabel part_num_upgrade_label;      //部件数量
    public GameObject part_arrow_obj;           //部件数量箭头
    public UILabel star_label;                  //星星
    public UILabel diamon_label;                //宝石

}
