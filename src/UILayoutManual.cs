/*
 * Exposes the _UILayoutManual base behaviour under this name and adds nothing to it.
 */
using UnityEngine;
using Lanralin.Gaming.Engine;

public class UILayoutManual : _UILayoutManual
{

}
