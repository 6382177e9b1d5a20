/*
 * Gives a floating tag a name drawn once at random from a fixed built-in list, showing it while
 * the tracked character exists and blanking it after that object is gone.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class GenerateNameForTopBoth : MonoBehaviour {
	public List<string> names;
	public string[] lines;

	public string[] nameGroup;

	public static int i = 0;

	Text txt;

	string TheNameTodisplay;

	// Use this for initialization
	void Start () {
		nameGroup = new string[] {"不 想 长 大", "春 田 花 花", "我 自 豪", "笨 蛋", "天 使 之 翼", "小 猪 猪", "彩 虹 独 角 兽", "秀 秀", "该 死 的 温 柔", "吴 一 饭", "强 迫 症 患 者" , "小 怪 兽", "初 夏 听 雪", "皮 皮 虾 我 们 走", "雪 花 姐 姐", "果 酱 吖", "张 紫 妍", "天 使 的 初 吻", "新 手 上 路", "柠 檬 少 女", "狂 踩 大 神", "隐 世 少 年", "漂 亮 兰 兰", "掠 夺 你 的 心", "妖 精 的 仆 人", "拇 指 姑 娘", "青 春 不 朽", "大 学 舍 友", "冰 雪", "天 然 萌", "独 秀", "蚂 蚁 吃 象", "在 校 学 生","一 天 一 个 样", "怪 咖", "迪 迦 奥  特曼","西 瓜 太 郎","乡 镇 小 青 年","风 随 心 动","大 话 西 游","哥 哥 很 拽","霸 气 春 哥","饥 渴 网 恋 狗","该 用 户 已 经 成 仙","天 网 恢 恢 肥 而 不 腻","鼻 涕 大 佬","肥 趴","首 席 养 猪 执 行 官","国 际 辣 条 协 会 会 长","悦 悦 大 哥","思 苦","江 月","泽 千 天","深 情 失 套 路","南 境 野 鬼","往 事 干 杯","旧 情 复 燃","枕 边 旧 宠","另 类 导 师","宿 凌 倾","沐 云 枫","你 奈 我 何","坦 然 面 对","青 春 不 终 场","傲 辰 夜","绅 士 的 刺 客","残 影 风","月 离 沧","娇 软 的 酷","小 哥 哥","用 余 生 告 别","爱 恨 都 随 风","迷 失 了 自 我","醉 态 萌 生","执 笔 江 山","风 姿 傲 骨","阳 光 正 好 只 欠 拥 抱"};
		txt = GetComponent <Text> ();
		// The integer Random.Range excludes its upper bound, so any index from 0 to
		// nameGroup.Length - 1 can be drawn and none falls out of range.
		TheNameTodisplay = nameGroup [Random.Range (0, nameGroup.Length)];
	}
	
	// Update is called once per frame
	void Update () {
	
		// FSTrackGameObject must sit on this same object; Unity's null check also matches a
		// destroyed object, so the tag clears once its character is destroyed.
		if (GetComponent<FSTrackGameObject> ().TrackObject != null) 
		{
			txt.text = TheNameTodisplay;
		}
		else 
		{
			txt.text = string.Empty;
		}
	}
}
