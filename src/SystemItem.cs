/*
 * Serializable reward entry made of a type and an unsigned amount. Its helpers build localized
 * display text and compact tracking strings for one item or a list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SystemItem {
    public SystemItemType type = SystemItemType.Undefined;
    public ulong  value;

    public SystemItem() {
        type = SystemItemType.Undefined;
        value = 0;
    }

    public SystemItem(SystemItemType type_, ulong value_) {
        type = type_;
        value = value_;
    }

    /// <summary>
    /// Joins the descriptions with CRLF; an empty list gives an empty string.
    /// </summary>
    public static string GetSystemItemsDes(List<SystemItem> awards) {
        string str = string.Empty;
        foreach (SystemItem item in awards) {
            if (str.Length > 0) {
                str += ("\r\n" + GetSystemItemDes(item));
            } else {
                str = GetSystemItemDes(item);
            }
        }
        return str;
    }

    public static string GetSystemItemDes(SystemItem item) {
        LangConfig config = Config.Get<LangConfig>();
		int langId = (int)item.type;
		if (langId >= 0 && langId < 4) { // shop开放Weapon/Fusion/Prime由Cash/Piece/Diamond代替货币，开发计划期望Prime与Shop上的Diamond文本“钻石”区分，所以进行下面的映射
			// Type ids 0 to 3 swap 1 and 2 for the text key; e.g. type id 1 reads shop.tab.text.2,
			// while other ids use their own number.
			int[] toShopTextId = new int[] { 0, 2, 1, 3 };
			langId = toShopTextId[langId];
		}
		return Helper.formatLargeNumber(item.value) + " " + config.Get("shop.tab.text." + langId);
    }
    
    public static string GetSystemItemsTrackDes(List<SystemItem> awards) {
        string str = string.Empty;
        foreach (SystemItem item in awards) {
            if (str.Length > 0) {
                str += ("," + GetSystemItemTrackDes(item));
            } else {
                str = GetSystemItemTrackDes(item);
            }
        }
        return str;
    }

    public static string GetSystemItemTrackDes(SystemItem item) {
        // Gives the enum name and the value joined by a dot, e.g. Coin.500; the list version joins
        // these with commas.
        return  string.Format("{0}{1}.{2}", String.Empty, item.type, item.value);
  }
}
