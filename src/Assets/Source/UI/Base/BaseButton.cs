/*
 * Declares button callbacks that take either one untyped value or an array of them.
 */
using UnityEngine;

namespace Assets.Source.UI.Base
{
  public delegate void onButtonExt(object[] datas);
  public delegate void onButton(object data);
}
