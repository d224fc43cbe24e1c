// Stand-in for Unity's UnityScript.Lang namespace, which CharacterEnemyAI names in a using; nothing
// in it is called.
namespace UnityScript.Lang
{
	public class Array { }
}
