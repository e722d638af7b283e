/*
 * Builds read-only ConfTableShopItem objects from the built-in shop item table. Each holds a key,
 * an item number, a type, a text object ID, a price and a price type. Lookups by key, by
 * condition, over all rows or per row all go to ConfigHelper<ConfTableShopItem> with
 * EDataTableType.BUILDIN, confName and Create. Create reads six columns by index, in constructor
 * order.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace WolfKill.Config
{
	/// <summary>
	/// 商城物品
	/// </summary>
	public class ConfTableShopItem
	{
		public static string confName = "conf_TableShopItem";

		public readonly int sn; //数值类型，可以改名或增删列，礼包类型+道具ID
		public readonly int shopItemID; //数值类型，可以改名或增删列，物品ID
		public readonly int itemType; //数值类型，可以改名或增删列，物品类型
		/// <summary>
		/// Unlike the five int fields, this one is text from column 3. Comparing it with shopItemID
		/// or itemType therefore needs a conversion first.
		/// </summary>
		public readonly string itemID; //非数值类型，不能改名或删除列，物品对象ID
		public readonly int itemPrice; //数值类型，可以改名或增删列，物品价格
		public readonly int itemPriceType; //数值类型，可以改名或增删列，价格类型

        /// <summary>
        /// Each access calls GetArrayList again; nothing is stored in this class.
        /// </summary>
        public static List<ConfTableShopItem> array => ConfigHelper<ConfTableShopItem>.GetArrayList(EDataTableType.BUILDIN, confName, Create);

        public ConfTableShopItem()
        {			
        }
		
        /// <summary>
        /// Arguments arrive in column order 0 to 5 from Create. The one string sits fourth, between
        /// itemType and itemPrice.
        /// </summary>
        public ConfTableShopItem(int sn,int shopItemID,int itemType,string itemID,int itemPrice,int itemPriceType )
        {
            this.sn = sn;
            this.shopItemID = shopItemID;
            this.itemType = itemType;
            this.itemID = itemID;
            this.itemPrice = itemPrice;
            this.itemPriceType = itemPriceType;
            
        }
        public static bool GetConfig(int id, out ConfTableShopItem config)
        {
            return ConfigHelper<ConfTableShopItem>.GetConfig(EDataTableType.BUILDIN, id, confName, Create, out config);
        }

		/// <summary>
		/// 通过主键获取配置文件
		/// </summary>
		/// <param name="id">主键</param>
		/// <returns></returns>
		public static ConfTableShopItem Get(int id)
		{
			return ConfigHelper<ConfTableShopItem>.Get(EDataTableType.BUILDIN, id, confName, Create);
		}

		/// <summary>
		/// 遍历配置文件的每个项
		/// </summary>
		/// <param name="action">回调函数</param>
		public static void ForEach(Action<ConfTableShopItem> action)
		{
			ConfigHelper<ConfTableShopItem>.ForEach(EDataTableType.BUILDIN, action, confName, Create);
		}

		/// <summary>
		/// 通过条件获取配置文件
		/// </summary>
		/// <param name="condition">条件 传入的内容是条件，以id=1 为例，你就输入id=1 支持< >= <= != and or,等操作。其他类似</param> 
		/// <returns></returns>
		public static bool GetConfigByCondition(string condition, out List<ConfTableShopItem> res)
		{
			return ConfigHelper<ConfTableShopItem>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition(string condition, out ConfTableShopItem res)
		{
			return ConfigHelper<ConfTableShopItem>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		/// <summary>
		/// Positional reads: every column except column 3 goes through GetInt32.
		/// </summary>
		public static ConfTableShopItem Create(DataTable reader)
		{
			int sn=reader.GetInt32(0);//数值类型，可以改名或增删列，
			int shopItemID=reader.GetInt32(1);//数值类型，可以改名或增删列，
			int itemType=reader.GetInt32(2);//数值类型，可以改名或增删列，
			// This is the only GetString read. Changing its type would also mean changing the
			// field and the constructor parameter.
			string itemID=reader.GetString(3);//非数值类型，不能改名或删除列，
			int itemPrice=reader.GetInt32(4);//数值类型，可以改名或增删列，
			int itemPriceType=reader.GetInt32(5);//数值类型，可以改名或增删列，

			return new ConfTableShopItem(sn,shopItemID,itemType,itemID,itemPrice,itemPriceType);
		}
	}

}
