/*
 * Maps rows of the built-in table named by confName to read-only ConfTableRoomTheme objects that
 * hold the voice room's text colors, image names and effect names. Every static lookup passes
 * EDataTableType.BUILDIN, confName and the Create method to ConfigHelper<ConfTableRoomTheme>,
 * which uses Create to turn one DataTable row into an instance. Create reads 21 columns by
 * position and hands them to the full constructor in the same order. The table layout, the reads
 * and the constructor parameters must therefore stay aligned. The only static state the class
 * keeps is confName.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace WolfKill.Config
{
	/// <summary>
	/// 语音房皮肤
	/// </summary>
	public class ConfTableRoomTheme
	{
		/// <summary>
		/// Every lookup reads this at call time. Because it is neither const nor readonly,
		/// assigning another name sends all of them to a different table.
		/// </summary>
		public static string confName = "conf_TableRoomTheme";

		/// <summary>
		/// Comes from column 0 and is the only integer field. The other 20 columns are all read as
		/// strings.
		/// </summary>
		public readonly int sn; //非数值类型，不能改名或删除列， ID
		public readonly string roomOkTextColor; //非数值类型，不能改名或删除列， 房间OK文本颜色
		public readonly string roomReadyTextColor; //非数值类型，不能改名或删除列， 房间Ready文本颜色
		public readonly string roomCancelTextColor; //非数值类型，不能改名或删除列， 房间取消文本颜色
		public readonly string roomSmallBtnImgReady; //非数值类型，不能改名或删除列， 房间简易按钮准备图片
		public readonly string roomSmallBtnImgUnReady; //非数值类型，不能改名或删除列， 房间简易按钮取消图片
		public readonly string roomSmallBtnImg; //非数值类型，不能改名或删除列， 房间简易按钮图片
		public readonly string speakBtnImg; //非数值类型，不能改名或删除列， 房间上麦按钮图片
		public readonly string imgMicphone; //非数值类型，不能改名或删除列， 房间上麦状态图片
		public readonly string playerItemLockImg; //非数值类型，不能改名或删除列， 房间座位锁图片
		public readonly string headVoiceColor; //非数值类型，不能改名或删除列， 音量文本颜色
		public readonly string gameBtnTextColor; //非数值类型，不能改名或删除列， 游戏准备文本颜色
		public readonly string gameSkipBtnTextColor; //非数值类型，不能改名或删除列， 游戏跳过文本颜色
		public readonly string gameCancelBtnTextColor; //非数值类型，不能改名或删除列， 游戏取消文本颜色
		public readonly string gameLeftBtnImg; //非数值类型，不能改名或删除列， 游戏准备图片
		public readonly string gameLeftCancelBtnImg; //非数值类型，不能改名或删除列， 游戏取消图片
		public readonly string playerSpeakCircleImg; //非数值类型，不能改名或删除列， 游戏发言环图片
		public readonly string imgSpeakingAn; //非数值类型，不能改名或删除列， 游戏发言暗色性别图片
		public readonly string imgSpeakingLiang; //非数值类型，不能改名或删除列， 游戏发言亮色性别图片
		public readonly string waveSpineName; //非数值类型，不能改名或删除列， 波浪特效
		public readonly string gameTimeName; //非数值类型，不能改名或删除列， 游戏计时皮肤

        /// <summary>
        /// Expression-bodied, so each access calls GetArrayList again. The class keeps no list of
        /// its own between accesses.
        /// </summary>
        public static List<ConfTableRoomTheme> array => ConfigHelper<ConfTableRoomTheme>.GetArrayList(EDataTableType.BUILDIN, confName, Create);

        /// <summary>
        /// Leaves every readonly field at its default, so sn is 0 and every string is null.
        /// Readonly fields can only be assigned in a constructor, so such an instance cannot be
        /// filled in afterwards.
        /// </summary>
        public ConfTableRoomTheme()
        {			
        }
		
        /// <summary>
        /// Parameter order matches the column order in Create, from column 0 for sn through column
        /// 20 for gameTimeName. Both must change together when a column is added or moved.
        /// </summary>
        public ConfTableRoomTheme(int sn,string roomOkTextColor,string roomReadyTextColor,string roomCancelTextColor,string roomSmallBtnImgReady,string roomSmallBtnImgUnReady,string roomSmallBtnImg,string speakBtnImg,string imgMicphone,string playerItemLockImg,string headVoiceColor,string gameBtnTextColor,string gameSkipBtnTextColor,string gameCancelBtnTextColor,string gameLeftBtnImg,string gameLeftCancelBtnImg,string playerSpeakCircleImg,string imgSpeakingAn,string imgSpeakingLiang,string waveSpineName,string gameTimeName )
        {
            this.sn = sn;
            this.roomOkTextColor = roomOkTextColor;
            this.roomReadyTextColor = roomReadyTextColor;
            this.roomCancelTextColor = roomCancelTextColor;
            this.roomSmallBtnImgReady = roomSmallBtnImgReady;
            this.roomSmallBtnImgUnReady = roomSmallBtnImgUnReady;
            this.roomSmallBtnImg = roomSmallBtnImg;
            this.speakBtnImg = speakBtnImg;
            this.imgMicphone = imgMicphone;
            this.playerItemLockImg = playerItemLockImg;
            this.headVoiceColor = headVoiceColor;
            this.gameBtnTextColor = gameBtnTextColor;
            this.gameSkipBtnTextColor = gameSkipBtnTextColor;
            this.gameCancelBtnTextColor = gameCancelBtnTextColor;
            this.gameLeftBtnImg = gameLeftBtnImg;
            this.gameLeftCancelBtnImg = gameLeftCancelBtnImg;
            this.playerSpeakCircleImg = playerSpeakCircleImg;
            this.imgSpeakingAn = imgSpeakingAn;
            this.imgSpeakingLiang = imgSpeakingLiang;
            this.waveSpineName = waveSpineName;
            this.gameTimeName = gameTimeName;
            
        }
        /// <summary>
        /// Reports through its bool whether the helper found the id, with the row in config. Get is
        /// the form that returns the row directly.
        /// </summary>
        public static bool GetConfig(int id, out ConfTableRoomTheme config)
        {
            return ConfigHelper<ConfTableRoomTheme>.GetConfig(EDataTableType.BUILDIN, id, confName, Create, out config);
        }

		/// <summary>
		/// 通过主键获取配置文件
		/// </summary>
		/// <param name="id">主键</param>
		/// <returns></returns>
		public static ConfTableRoomTheme Get(int id)
		{
			return ConfigHelper<ConfTableRoomTheme>.Get(EDataTableType.BUILDIN, id, confName, Create);
		}

		/// <summary>
		/// 遍历配置文件的每个项
		/// </summary>
		/// <param name="action">回调函数</param>
		public static void ForEach(Action<ConfTableRoomTheme> action)
		{
			// The action receives instances built by Create from the same table and table type
			// that array and Get use.
			ConfigHelper<ConfTableRoomTheme>.ForEach(EDataTableType.BUILDIN, action, confName, Create);
		}

		/// <summary>
		/// 通过条件获取配置文件
		/// </summary>
		/// <param name="condition">条件 传入的内容是条件，以id=1 为例，你就输入id=1 支持< >= <= != and or,等操作。其他类似</param> 
		/// <returns></returns>
		public static bool GetConfigByCondition(string condition, out List<ConfTableRoomTheme> res)
		{
			// The condition text is passed unchanged to the helper, along with the same table name
			// and factory as the other lookups.
			return ConfigHelper<ConfTableRoomTheme>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		/// <summary>
		/// Single-row overload. It uses the same condition text and table as the list form above,
		/// but returns one ConfTableRoomTheme through res.
		/// </summary>
		public static bool GetConfigByCondition(string condition, out ConfTableRoomTheme res)
		{
			return ConfigHelper<ConfTableRoomTheme>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		/// <summary>
		/// This is the row factory handed to every ConfigHelper call. It reads by column index, not
		/// by column name. If two string columns are swapped in the table, their colors or image
		/// names silently land in each other's fields.
		/// </summary>
		public static ConfTableRoomTheme Create(DataTable reader)
		{
			int sn=reader.GetInt32(0);//非数值类型，不能改名或删除列，
			string roomOkTextColor=reader.GetString(1);//非数值类型，不能改名或删除列，
			string roomReadyTextColor=reader.GetString(2);//非数值类型，不能改名或删除列，
			string roomCancelTextColor=reader.GetString(3);//非数值类型，不能改名或删除列，
			string roomSmallBtnImgReady=reader.GetString(4);//非数值类型，不能改名或删除列，
			string roomSmallBtnImgUnReady=reader.GetString(5);//非数值类型，不能改名或删除列，
			string roomSmallBtnImg=reader.GetString(6);//非数值类型，不能改名或删除列，
			string speakBtnImg=reader.GetString(7);//非数值类型，不能改名或删除列，
			string imgMicphone=reader.GetString(8);//非数值类型，不能改名或删除列，
			string playerItemLockImg=reader.GetString(9);//非数值类型，不能改名或删除列，
			string headVoiceColor=reader.GetString(10);//非数值类型，不能改名或删除列，
			string gameBtnTextColor=reader.GetString(11);//非数值类型，不能改名或删除列，
			string gameSkipBtnTextColor=reader.GetString(12);//非数值类型，不能改名或删除列，
			string gameCancelBtnTextColor=reader.GetString(13);//非数值类型，不能改名或删除列，
			string gameLeftBtnImg=reader.GetString(14);//非数值类型，不能改名或删除列，
			string gameLeftCancelBtnImg=reader.GetString(15);//非数值类型，不能改名或删除列，
			string playerSpeakCircleImg=reader.GetString(16);//非数值类型，不能改名或删除列，
			string imgSpeakingAn=reader.GetString(17);//非数值类型，不能改名或删除列，
			string imgSpeakingLiang=reader.GetString(18);//非数值类型，不能改名或删除列，
			string waveSpineName=reader.GetString(19);//非数值类型，不能改名或删除列，
			string gameTimeName=reader.GetString(20);//非数值类型，不能改名或删除列，

			// Each local goes to the constructor argument at the same position as its column. For
			// example, column 19 becomes waveSpineName, the 20th argument.
			return new ConfTableRoomTheme(sn,roomOkTextColor,roomReadyTextColor,roomCancelTextColor,roomSmallBtnImgReady,roomSmallBtnImgUnReady,roomSmallBtnImg,speakBtnImg,imgMicphone,playerItemLockImg,headVoiceColor,gameBtnTextColor,gameSkipBtnTextColor,gameCancelBtnTextColor,gameLeftBtnImg,gameLeftCancelBtnImg,playerSpeakCircleImg,imgSpeakingAn,imgSpeakingLiang,waveSpineName,gameTimeName);
		}
	}

}
