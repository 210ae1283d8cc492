/*
 * Converts between gem color numbers 1 to 6, GemType values, color names and gem textures loaded
 * from Resources. Any number or type outside that set maps to None, 0, "None" or the Lock texture.
 * Each Awake stores its instance in the static gem field, which Hole uses to turn its GemType into
 * a name.
 */
using UnityEngine;

public class Gem : MonoBehaviour 
{
	public static Gem gem;
	
	public GemType GT;
	
	void Awake()
	{
		gem = this;
	}
	
	/// <summary>
	/// Numbers and types round-trip: GetGemInt(GetGemType(4)) gives 4, while GetGemType(7) gives
	/// None and GetGemInt(None) gives 0.
	/// </summary>
	public GemType GetGemType(int icolor)
	{
		switch(icolor)
		{
			case 1:
			{
				return GemType.Red;
			}
			case 2:
			{
				return GemType.Blue;
			}	
			case 3:
			{
				return GemType.Green;
			}
			case 4:
			{
				return GemType.Orange;
			}	
			case 5:
			{
				return GemType.Pink;
			}	
			case 6:
			{
				return GemType.Purple;
			}
			default:
			{
				return GemType.None;
			}
		}
	}
	
	/// <summary>
	/// Uses the same numbering as GetGemType, so 5 gives Pink.
	/// </summary>
	public string GetGemTypeString(int icolor)
	{
		switch(icolor)
		{
		case 1:
		{
			return "Red";
			}
		case 2:
		{
			return "Blue";
			}	
		case 3:
		{
			return "Green";
			}
		case 4:
		{
			return "Orange";
			}	
		case 5:
		{
			return "Pink";
			}	
		case 6:
		{
			return "Purple";
			}
		default:
		{
			return "None";
			}
		}
	}
	
	public string GetGemString(GemType gt)
	{
		switch(gt)
		{
			case GemType.Red:
			{
				return "Red";
			}
			case GemType.Blue:
			{
				return "Blue";
			}	
			case GemType.Green:
			{
				return "Green";
			}
			case GemType.Orange:
			{
				return "Orange";
			}	
			case GemType.Pink:
			{
				return "Pink";
			}	
			case GemType.Purple:
			{
				return "Purple";
			}
			default:
			{
				return "None";
			}
		}
	}
	
	public int GetGemInt(GemType gt)
	{
		switch(gt)
		{
			case GemType.Red:
			{
				return 1;
			}
			case GemType.Blue:
			{
				return 2;
			}	
			case GemType.Green:
			{
				return 3;
			}
			case GemType.Orange:
			{
				return 4;
			}	
			case GemType.Pink:
			{
				return 5;
			}	
			case GemType.Purple:
			{
				return 6;
			}
			default:
			{
				return 0;
			}
		}
	}
	
	public Texture GetGemTexture(int icolor)
	{
		switch(icolor)
		{
		case 1:
		{
				// The loaded asset is cast with as, so a missing or non-texture resource yields
				// null rather than throwing.
				return Resources.Load("Gem_Red") as Texture;
			}
		case 2:
		{
				return Resources.Load("Gem_Blue") as Texture;
			}	
		case 3:
		{
				return Resources.Load("Gem_Green") as Texture;
			}
		case 4:
		{
				return Resources.Load("Gem_Orange") as Texture;
			}	
		case 5:
		{
				return Resources.Load("Gem_Pink") as Texture;
			}	
		case 6:
		{
				return Resources.Load("Gem_Purple") as Texture;
			}
		default:
		{
				return Resources.Load("Lock") as Texture;
			}
		}
	}
}
