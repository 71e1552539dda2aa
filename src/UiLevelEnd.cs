/*
 * Empty UiInterface subclass; all behaviour comes from the base interface.
 */
using UnityEngine;

public class UiLevelEnd : UiInterface
{
	
}
