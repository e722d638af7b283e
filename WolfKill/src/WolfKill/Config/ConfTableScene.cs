/*
 * Turns rows of the built-in scene table into read-only ConfTableScene objects with a name, a
 * resource string and a theme number. All static lookups forward to ConfigHelper<ConfTableScene>
 * with EDataTableType.BUILDIN, confName and Create. Create reads four columns by position into the
 * four-argument constructor.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace WolfKill.Config
{
	/// <summary>
	/// 语音房场景
	/// </summary>
	public class ConfTableScene
	{
		/// <summary>
		/// Read by every lookup at call time, so reassigning it redirects all of them to another
		/// table.
		/// </summary>
		public static string confName = "conf_TableScene";

		public readonly int sn; //非数值类型，不能改名或删除列， ID
		public readonly string sceneName; //非数值类型，不能改名或删除列， 场景名称
		public readonly string sceneResource; //非数值类型，不能改名或删除列， 场景资源
		/// <summary>
		/// An integer read from column 3. This class does not resolve it further; callers use the
		/// number as they need.
		/// </summary>
		public readonly int sceneTheme; //非数值类型，不能改名或删除列， 场景主题ID

        /// <summary>
        /// Each access calls GetArrayList again; no list is stored in this class.
        /// </summary>
        public static List<ConfTableScene> array => ConfigHelper<ConfTableScene>.GetArrayList(EDataTableType.BUILDIN, confName, Create);

        /// <summary>
        /// Leaves sn and sceneTheme at 0 and both strings null.
        /// </summary>
        public ConfTableScene()
        {			
        }
		
        public ConfTableScene(int sn,string sceneName,string sceneResource,int sceneTheme )
        {
            this.sn = sn;
            this.sceneName = sceneName;
            this.sceneResource = sceneResource;
            this.sceneTheme = sceneTheme;
            
        }
        public static bool GetConfig(int id, out ConfTableScene config)
        {
            return ConfigHelper<ConfTableScene>.GetConfig(EDataTableType.BUILDIN, id, confName, Create, out config);
        }

		/// <summary>
		/// 通过主键获取配置文件
		/// </summary>
		/// <param name="id">主键</param>
		/// <returns></returns>
		public static ConfTableScene Get(int id)
		{
			return ConfigHelper<ConfTableScene>.Get(EDataTableType.BUILDIN, id, confName, Create);
		}

		/// <summary>
		/// 遍历配置文件的每个项
		/// </summary>
		/// <param name="action">回调函数</param>
		public static void ForEach(Action<ConfTableScene> action)
		{
			ConfigHelper<ConfTableScene>.ForEach(EDataTableType.BUILDIN, action, confName, Create);
		}

		/// <summary>
		/// 通过条件获取配置文件
		/// </summary>
		/// <param name="condition">条件 传入的内容是条件，以id=1 为例，你就输入id=1 支持< >= <= != and or,等操作。其他类似</param> 
		/// <returns></returns>
		public static bool GetConfigByCondition(string condition, out List<ConfTableScene> res)
		{
			return ConfigHelper<ConfTableScene>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition(string condition, out ConfTableScene res)
		{
			return ConfigHelper<ConfTableScene>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		/// <summary>
		/// Column indices 0 to 3 must match both the table order and the constructor order. The two
		/// ints sit at the ends, columns 0 and 3, with the two strings between them.
		/// </summary>
		public static ConfTableScene Create(DataTable reader)
		{
			int sn=reader.GetInt32(0);//非数值类型，不能改名或删除列，
			string sceneName=reader.GetString(1);//非数值类型，不能改名或删除列，
			string sceneResource=reader.GetString(2);//非数值类型，不能改名或删除列，
			int sceneTheme=reader.GetInt32(3);//非数值类型，不能改名或删除列，

			return new ConfTableScene(sn,sceneName,sceneResource,sceneTheme);
		}
	}

}
