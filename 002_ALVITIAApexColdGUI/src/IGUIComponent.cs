/*
 * Declares what each GUI component exposes: skin and style, id and draw order, its container and
 * root, enable and visibility flags, and local size, translation, scale, rotation and pivot with
 * relative flags, alongside Absolute and Cumulative counterparts.
 */
using UnityEngine;
using System;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUIComponent : IComparable
	{
		GUIStyle Style{get;}
		
		GUIStyle DefaultStyle{get;}
		
		GUISkin Skin{get;set;}
		
		GUISkin EditorSkin{get;}
		
		string CustomStyleName{get;set;}
		
		string Id{get;set;}
		
		int Order{get;set;}
		
		IGUIContainer Parent{get;}
		
		IGUIRoot Root{get;}
		
		void RecalculateComponentSize();
		
		Rect GetComponentSize();
		
		/// <summary>
		/// GUITextField shows the pattern: take GetComponentSize, add cumulativeOffset, then draw
		/// there.
		/// </summary>
		void Draw(Vector2 cumulativeOffset);
		
		void UpdateValueChanges();
		
		bool Enabled{get;set;}
		
		void ControlledDisable();
		void ControlledEnable();
		
		bool Visible{get;set;}
		
		float Width{get;set;}
		float Height{get;set;}
		
		float TranslateX{get;set;}
		float TranslateY{get;set;}
		
		bool RelativeX {get;set;}
		bool RelativeY {get;set;}
		
		bool RelativeWidth {get;set;}
		bool RelativeHeight {get;set;}
		
		float ScaleX {get;set;}
		float ScaleY {get;set;}
		
		float Rotation{get;set;}
		
		UnityEngine.Vector2 PivotPoint{get;set;}
		
		bool AbsoluteVisible();
		
		bool AbsoluteEnabled();
		
		float AbsoluteWidth();
		float AbsoluteHeight();
		
		float AbsoluteX();
		float AbsoluteY();
		
		Vector2 AbsolutePivotPoint();
		
		float CumulativeRotation();
	}
}
