/*
 * Declares four enumerations: game and UI events, ad types, ad display states, and the AWAKE,
 * START, ENABLE and DISABLE points of AdsSpyStartEvent. Members take default numbering from zero
 * in declaration order, so inserting or reordering a member shifts the integer value of every
 * member after it.
 */
using Assets.Source.UI.Base;
using UnityEngine;

public enum GameEvent
{
  onMmPlayBtnPress,
  onBuyCashBtnPress,
  onMoreGamesBtnPress,
  onInAppPress,
  onInAppError,
  onInAppSuccess,
  onGaragePlayBtnPress,
  onControlsPick,
  onColorBuy,
  onWheelsBuy,
  onGamePauseRestartBtnPress,
  onGamePauseGarageBtnPress,
  onCrash,
  onRemoveAdsBtnPress,
  onWatchVideoBtnPress,
  onRestartAfterCrash

}

public enum AdsTypes
{
  BANNER_BOTTOM,
  VIDEO,
  REWARDED_VIDEO,
  ALL
}

public enum AdsEvents
{
  BLOCK_ALL,
  NEW_SCENE,
  GAMEPLAY,
  GAMEPLAY_PAUSE,
  HIDE,
  NONE
}

public enum AdsSpyStartEvent
{
  AWAKE,
  START,
  ENABLE,
  DISABLE
}
