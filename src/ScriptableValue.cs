/*
 * Menu-created asset holding a name and an array of manage enum values.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptVal/Item")]
public class ScriptableValue : ScriptableObject 
{
	public enum manage{ name, value};
		public string name;
		public manage[] itemList;
}
