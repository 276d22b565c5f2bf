/*
 * Exposes the _BackImageRatio base behaviour under this name and adds nothing to it.
 */
using UnityEngine;
using Lanralin.Gaming.Engine;

public class BackImageRatio : _BackImageRatio
{

}
