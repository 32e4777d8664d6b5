using System;
using UnityEngine;

namespace SimpleSpritePacker
{
	[Serializable]
	public class SPAction
	{
		public ActionType actionType;
		public UnityEngine.Object resource;
		public SPSpriteInfo spriteInfo;
		
		public enum ActionType
		{
			Sprite_Add,
			Sprite_Remove
		}
	}
	
	[Serializable]
	public class SPSpriteInfo : IComparable<SPSpriteInfo>
	{
		public UnityEngine.Object source;
		public Sprite targetSprite;


		/*
			Name of the entry. If it's a Sprite we take the name of the Sprite reference, while
			if it's a Texture we take the name of the original texture
		*/
		public string name
		{
			// The target sprite's name wins over the source's; never null, empty when both are
			// unset.
			get
			{
				string ret;

				if( targetSprite != null )
					ret = targetSprite.name;
				else if( source != null )
					ret = source.name;
				else
					ret = string.Empty;

				return ret;
			}
		}


		/*
			Width and height of the sprite or texture
		*/
		public Vector2 sizeForComparison
		{
			// Unlike name, source wins here; targetSprite is used only when source is null. A
			// source that is neither Texture2D nor Sprite gives zero.
			get
			{
				Vector2 ret;

				if( source != null )
				{
					if( source is Texture2D )
						ret = new Vector2( (source as Texture2D).width, (source as Texture2D).height );
					else if( source is Sprite )
						ret = ( source as Sprite ).rect.size;
					else
						ret = Vector2.zero;
				}
				else
				{
					if( targetSprite != null )
						ret = targetSprite.rect.size;
					else
						ret = Vector2.zero;
				}
				
				return ret;
			}
		}
		
		/// <summary>
		/// Culture-sensitive string order by name; a null other throws NullReferenceException.
		/// </summary>
		public int CompareTo( SPSpriteInfo other )
		{
			return name.CompareTo( other.name );
		}
	}
}
