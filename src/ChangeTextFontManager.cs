/*
 * Gathers every Text under this object, inactive ones included, into texts and, when a font is
 * assigned, gives each that font; ClearButton empties the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTextFontManager : MonoBehaviour
{
    public Font font;
    public Text[] texts;

    public void ChangeFontButton( )
    {
        Text[] tempText = transform.GetComponentsInChildren<Text>( true );
        texts = tempText;

        if ( font != null )
        {
            for ( int i = 0; i < tempText.Length; i++ )
            {
                tempText[i].font = font;
            }
        }
    }

    public void ClearButton( )
    {
        texts = null;
    }
}
