/*
 * Declares the panel callback, which receives one untyped value.
 */
using UnityEngine;

namespace Assets.Source.UI.Base
{
  public delegate void onPanel(object val);
}
