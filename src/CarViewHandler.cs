/*
 * Drives the car selection menu. Opening it records each car's new flag, spins every car box,
 * colours each box white or black by whether the player level meets that car's unlock level, then
 * grows the frame and shows the group. PurchaseButton and UseButton both act on the car at
 * scrollSnapRect.currentIndex, which indexes GameDatabase.carMap and GameData.localCarMap in
 * parallel. Buying spends coins or diamonds and marks the car unlocked, while using makes it the
 * current car and swaps it into BattleManager. CloseMenuButton stops the spins and shrinks the
 * frame before hiding the group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CarViewHandler : MonoBehaviour
{
    public static CarViewHandler instance;
    public ScrollSnapRect scrollSnapRect;
    public GameObject group;
    public Image frame;
    public CarViewDetailData detailData;
    /// <summary>
    /// Rebuilt on each menu open with one entry per GameData.localCarMap car, in the same order,
    /// holding the isNew flags as they were at that moment.
    /// </summary>
    public List<ObscuredBool> tempIsNewList = new List<ObscuredBool>( );

    void Awake( )
    {
        instance = this;
    }

    public void PurchaseButton( )
    {
        DataObject.CarDatabase data = GameDatabase.carMap[scrollSnapRect.currentIndex];
        ObscuredBool isValidPurchase = false;

        // A car whose unlock level is above the player level is refused silently, with no popup
        // and no charge.
        if ( GameData.level >= data.getUnlockLevel( ) )
        {
            // Only Coin and Diamond are handled; any other cost type leaves isValidPurchase false,
            // so nothing is bought.
            switch ( (CostType)( int )data.getCostType( ) )
            {
                case CostType.Coin:
                    if ( GameData.HasEnoughCoin( data.getCostValue( ) ) )
                    {
                        // Both the displayed total and the stored total drop by the cost, so a
                        // 500-coin car takes 500 off each.
                        isValidPurchase = true;

                        // Minus Coin
                        GameData.displayCoin = GameData.displayCoin - data.getCostValue( );
                        GameData.AddCoin( -data.getCostValue( ) );
                    }
                    else
                    {
                        PopupMessageHandler.instance.PopupNotEnoughCoin( );
                    }
                    break;
                case CostType.Diamond:
                    if ( GameData.HasEnoughDiamond( data.getCostValue( ) ) )
                    {
                        isValidPurchase = true;

                        // Minus Diamond
                        GameData.displayDiamond = GameData.displayDiamond - data.getCostValue( );
                        GameData.AddDiamond( -data.getCostValue( ) );
                    }
                    else
                    {
                        PopupMessageHandler.instance.PopupNotEnoughDiamond( );
                    }
                    break;
            }
        }

        // Buying only unlocks the car and does not select it; selecting still needs UseButton.
        if ( isValidPurchase )
        {
            // Play Sound
            SoundHandler.CollectItemSound( );

            // Analytic
            UnityAnalyticsManager.UserBoughtCarDataEvent( ( int ) data.getId() );

            // Mark as activate
            GameData.localCarMap[scrollSnapRect.currentIndex].setHasUnlocked( true );
            // Refreshed after the unlock so the detail view shows the new unlocked state for the
            // same index.
            detailData.SetDetailInfo( scrollSnapRect.currentIndex );

            // Update Achievement
            AchievementManager.instance.UnlockNativeAchievement( NativeAchievementType.CarCollector );
        }
    }

    public void UseButton( )
    {
        // Locked cars are ignored here; a car must first be unlocked through PurchaseButton.
        if ( GameData.localCarMap[scrollSnapRect.currentIndex].getHasUnlocked( ) )
        {
            // Mark as current activate
            SoundHandler.SelectButtonSound( );
            GameData.localCurrentCar = scrollSnapRect.currentIndex;
            detailData.SetDetailInfo( scrollSnapRect.currentIndex );
            // The battle car and its bonus are switched right after the index is saved, which
            // keeps GameData.localCurrentCar and the battle view on the same car.
            BattleManager.instance.car.SwitchCar( scrollSnapRect.currentIndex );
            BattleManager.instance.RefreshCarBonus( );

            // Tricks - Refresh Teammate View
            if ( TeammateViewHandler.instance.group.activeSelf )
                TeammateViewHandler.instance.Refresh( );
        }
    }

    public void OpenMenuButton( )
    {
        // Runs only when the menu is closed. While the close tween is still shrinking the frame
        // the group stays active, so a call in that 0.1 s reaches only the final
        // CloseTopUIInterface call.
        if ( !group.activeSelf )
        {
            // Temp save car isNew status ( for ui button handle )
            tempIsNewList = new List<ObscuredBool>( );
            for ( int i = 0; i < GameData.localCarMap.Count; i++ )
            {
                tempIsNewList.Add( GameData.localCarMap[i].getIsNew( ) );
            }

            // Play Sound
            SoundHandler.SelectButtonSound( );

            // Tricks - Set detail view to current activate car
            detailData.SetDetailInfo( scrollSnapRect.currentIndex );

            // Rotate object
            for ( int i = 0; i < scrollSnapRect.boxes.Count; i++ )
            {
                // A copy made on each pass for the lambda; capturing i directly would make every
                // update callback see the loop's final value and index past the last box.
                ObscuredInt temp_index = i;
                scrollSnapRect.boxes[temp_index].rotatePoint.eulerAngles = Vector3.zero;
                LeanTween.cancel( scrollSnapRect.boxes[temp_index].rotatePoint.gameObject );
                // Spins the box from 0 to 360 degrees over 16 seconds, and setLoopClamp restarts
                // it at 0 on each lap. The cancel before it stops a spin left from an earlier open
                // from running alongside.
                LeanTween.value( scrollSnapRect.boxes[temp_index].rotatePoint.gameObject, 0, 360, 16 ).setOnUpdate
                (
                    ( float in_float ) =>
                    {
                        scrollSnapRect.boxes[temp_index].rotatePoint.transform.localEulerAngles = new Vector3( 0, in_float, 0 );
                    }
                ).setLoopClamp( );

                // GameDatabase.carMap is read with the box index, so it needs at least as many
                // entries as scrollSnapRect.boxes.
                DataObject.CarDatabase tempCar = GameDatabase.carMap[i];

                // Tricks - Change rotate box base on player level
                if ( GameData.level >= tempCar.getUnlockLevel( ) )
                {
                    scrollSnapRect.boxes[i].mesh.material.SetColor( "_MainColor", Color.white );
                }
                else
                {
                    scrollSnapRect.boxes[i].mesh.material.SetColor( "_MainColor", Color.black );
                }
            }

            // Others
            InterfaceManager.instance.CloseTopUIInterface( );
            LeanTween.cancel( frame.gameObject );
            group.SetActive( true );
            SmoothCamera.instance.OpenMenu( 0.5f );

            // Grows the frame height from 0 to 750 in 0.1 s and keeps its width; the earlier
            // cancel stops any older frame tween from also writing the height.
            LeanTween.value( frame.gameObject, 0, 750, 0.1f ).setOnUpdate
            (
                ( float in_float ) =>
                {
                    frame.rectTransform.sizeDelta = new Vector2( frame.rectTransform.sizeDelta.x, in_float );
                }
            );

        }
        InterfaceManager.instance.CloseTopUIInterface( TopUIViewType.Car );
    }

    public void CloseMenuButton( )
    {
        if ( group.activeSelf )
        {
            // Play Sound
            SoundHandler.CloseButtonSound( );

            // Others
            LeanTween.cancel( frame.gameObject );
            SmoothCamera.instance.CloseMenu( 0.5f );

            // Spins are cancelled and the rotation reset to zero, but the boxes themselves stay
            // active; they disappear only when group is deactivated.
            for ( int i = 0; i < scrollSnapRect.boxes.Count; i++ )
            {
                ObscuredInt temp_index = i;
                scrollSnapRect.boxes[temp_index].rotatePoint.eulerAngles = Vector3.zero;
                LeanTween.cancel( scrollSnapRect.boxes[temp_index].rotatePoint.gameObject );
            }

            // Shrinks the frame from 750 to 0 in 0.1 s, and only then hides the group and
            // refreshes the empty-screen button, so the group stays active for the whole tween.
            LeanTween.value( frame.gameObject, 750, 0, 0.1f ).setOnUpdate
            (
                ( float in_float ) =>
                {
                    frame.rectTransform.sizeDelta = new Vector2( frame.rectTransform.sizeDelta.x, in_float );
                }
            ).setOnComplete
            (
                ( ) =>
                {
                    group.SetActive( false );
                    InterfaceManager.instance.EnableDisableEmptyScreenButton( );
                }
            );
        }
    }
}
