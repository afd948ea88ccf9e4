/*
 * Bit flags for a cell's open sides; North|East gives 0x05.
 */
using UnityEngine;

[System.Flags]
public enum MazeCellExits
{
	None 	= 0x00,
	North 	= 0x01,
	South 	= 0x02,
	East 	= 0x04,
	West 	= 0x08
}
