/*
 * A clickable icon that switches one vote viewer on and off. Each click flips a flag kept only in
 * this icon, asks the assigned manager to show or hide the viewer with this icon's id, and tints
 * the icon green while it is shown. The sprite is picked from listIcon according to the vote model
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IconVoteViewer : MonoBehaviour, IPointerClickHandler
{
    private bool isSelected = false;
    public int id
    {
        get;
        set;
    }

    public VoteViewerManager voteViewerManager
    {
        get;
        set;
    }
    public Image voteIcon;
    public List<Sprite> listIcon;
    /// <summary>
    /// Index 0 serves SWOT and any type not listed here, 1 serves KANO and 2 serves YN, so listIcon
    /// needs at least three sprites before a YN icon is set.
    /// </summary>
    public void SetImageIcon(VoteModelType type)
    {
        switch(type)
        {
            case VoteModelType.SWOT:
                voteIcon.sprite = listIcon[0];
                break;
            case VoteModelType.KANO:
                voteIcon.sprite = listIcon[1];
                break;
            case VoteModelType.YN:
                voteIcon.sprite = listIcon[2];
                break;
            default:
                voteIcon.sprite = listIcon[0];
                break;
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // The first click always shows the viewer and the second hides it. id and
        // voteViewerManager must be assigned before any click reaches this handler.
        isSelected = !isSelected;
        if(isSelected)
        {
            voteViewerManager.ShowVoteViewer(id);
            voteIcon.color = new Color32(0, 176, 80, 255);
        }
        else
        {
            voteViewerManager.UnshowVoteViewer(id);
            voteIcon.color = Color.white;
        }
    }
}
