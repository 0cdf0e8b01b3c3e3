/*
 * Builds the credits scroll list from localized phrases once localization is ready. For each index
 * it clones header and body templates, rewrites <link:text;url> tags in the body into colored
 * text, stacks header and body downward using their measured line heights, and places a URL button
 * over each link. The templates are destroyed at the end of Build.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CreditsTextBuilder : MonoBehaviour
{
	/// <summary>
	/// Number of CREDITS_HEADER_i and CREDITS_BODY_i phrase pairs read, with i running from 0 to
	/// numTexts - 1.
	/// </summary>
	public int numTexts = 3;
	
	/// <summary>
	/// Extra vertical gaps in world units, added after each header and after each body
	/// respectively.
	/// </summary>
	public float headerBodyOffset = 0.3f;
	public float bodyHeaderOffset = 0.4f;
	
	public UIScrollList scrollList;
	
	public GameObject mainHeader;
	public GameObject headerStyle;
	public GameObject bodyStyle;
	
	/// <summary>
	/// The ToString output of these colors is spliced into the body text before and after each
	/// link's visible text.
	/// </summary>
	public Color linkColor = Color.blue;
	public Color defaultColor;
	public GameObject linkButtonPrefab;
	
	private List<TextBlock> textBlocks;
	
	/// <summary>
	/// Clones one header and one body under the given parent, named by index, for example 2_HEADER
	/// and 2_BODY.
	/// </summary>
	private class TextBlock
	{
		public GameObject headerObject;
		public GameObject bodyObject;
		
		public TextBlock(int id, GameObject headerStye, GameObject bodyStyle, Transform parent)
		{
			headerObject = GameObject.Instantiate(headerStye) as GameObject;
			headerObject.name = id + "_HEADER";
			headerObject.transform.parent = parent;
			
			bodyObject = GameObject.Instantiate(bodyStyle) as GameObject;
			bodyObject.name = id + "_BODY";
			bodyObject.transform.parent = parent;
		}
		
		/// <summary>
		/// Looked up on every access, so the first SpriteText anywhere under the clone is used.
		/// </summary>
		public SpriteText header
		{
			get
			{
				return headerObject.GetComponentInChildren<SpriteText>();
			}
		}
		
		public SpriteText body
		{
			get
			{
				return bodyObject.GetComponentInChildren<SpriteText>();
			}
		}
	}
	
	/// <summary>
	/// A link found in the body: its character position for placing the button and its target URL.
	/// </summary>
	private class LinkButton
	{
		public int index;
		public string link = string.Empty;
	}
	
	void Awake()
	{
		// If localization is already loaded the list is built now; otherwise Build waits for the
		// OnLocalized event.
		if(Localization.isReady) 
		{
			Build();
		} 
		else 
		{
			Localization.OnLocalized += Build;	
		}
		
	}
	
	/// <summary>
	/// Adds three per tab character, so a text containing two tabs gives 6; Build uses it to shift
	/// link positions.
	/// </summary>
	int CalculateOffset(string text) {
		int offset = 0;
		foreach(char c in text) {
			if (c == '\t') {
				offset += 3;
			}
		}
		return offset;
	}
	
	void Build() {
		
		float offset = 0;
		
		
		for (int i = 0; i < numTexts; i++) {
			
			
			TextBlock block = new TextBlock(i, (i == 0) ? mainHeader : headerStyle, bodyStyle, this.transform.parent);
			string body = Localization.GetLocalizedPhrase("CREDITS_BODY_" + i);
			List<LinkButton> linkList = new List<LinkButton>();
			
			int extraIndex = 0;
			// Each pass rewrites the first remaining tag, so the loop ends when none is left;
			// every tag needs a closing '>' and a ';' before it, since linkParts[1] is read.
			while (body.Contains("<link:")) {
				
				LinkButton lb = new LinkButton();
				lb.index = body.IndexOf("<link:");
				// First '>' after the tag's start.
				int end = body.IndexOf('>', lb.index) ;
				string linkTag = body.Substring(lb.index, end - lb.index);
				
				string[] linkParts = linkTag.Split(';');
				
				linkParts[0] = linkParts[0].Replace("<link:", string.Empty);
				
				lb.link = linkParts[1];
				// Replace rewrites every identical copy of the tag at once, not only the one at
				// lb.index.
				body = body.Replace(linkTag + ">", linkColor.ToString() + linkParts[0] + defaultColor.ToString());
				
				linkList.Add(lb);
				// Subtracts the color codes inserted by earlier links: the first link subtracts 0,
				// the third subtracts 2 * (default length + link length), while tabs before the
				// link add 3 each.
				int insertedColorCodeLength = (extraIndex * defaultColor.ToString().Length);
				insertedColorCodeLength += ((extraIndex++ ) * linkColor.ToString().Length);
				lb.index += (CalculateOffset(body.Substring(0, lb.index)) - insertedColorCodeLength);
			}
			// Prepended after every link index is computed, so those indices do not count this
			// prefix.
			body = defaultColor.ToString() + body;
			
			block.header.Text = defaultColor.ToString() + Localization.GetLocalizedPhrase("CREDITS_HEADER_" + i);
			block.body.Text = body + "\n";
			
			// offset grows downward: a two-line body with LineSpan 0.5 and bodyHeaderOffset 0.4
			// pushes the next header 1.4 units lower.
			block.headerObject.transform.position = this.transform.position + (Vector3.down * offset);
			offset += block.header.LineSpan * block.header.GetDisplayLineCount();
			offset += headerBodyOffset;
			
			block.bodyObject.transform.position = this.transform.position + (Vector3.down * offset);
			offset += block.body.LineSpan * block.body.GetDisplayLineCount();
			offset += bodyHeaderOffset;
			
			foreach(LinkButton lb in linkList) {
				GameObject newLinkButton = GameObject.Instantiate(linkButtonPrefab) as GameObject;
				newLinkButton.layer = LayerMask.NameToLayer("NoVisual");
				UIBtnWWW www_button =  newLinkButton.GetComponent<UIBtnWWW>();
				// Parented to the body so it moves with it, placed at the link's insertion point
				// and shifted 20 units along -z.
				newLinkButton.transform.parent = block.bodyObject.transform;
				newLinkButton.transform.position = block.body.GetInsertionPointPos(lb.index) + Vector3.back*20;
				newLinkButton.transform.localScale = new Vector3(2, 0.2f, 1);
				www_button.URL = lb.link;
			}
			
			// Header and body become separate list items, in that order.
			scrollList.AddItem(block.headerObject);
			scrollList.AddItem(block.bodyObject);
		}
		
		Destroy(mainHeader);
		Destroy(headerStyle);
		Destroy(bodyStyle);
	}
}
