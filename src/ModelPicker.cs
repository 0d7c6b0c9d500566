/*
 * Drives the vote setup panel. Model buttons call ChangeModel and UnselectButtons to record the
 * chosen model and enable the validate button. ValidModel then reads the type and timer dropdowns,
 * stores the type and duration on the vote manager, opens the room over the websocket client and
 * joins the vote. Dropdown option order must match VoteType for GetTypeVoteSelected to be correct.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ModelPicker : MonoBehaviour
{
    public GameObject modelImg;
    public List<GameObject> models = new List<GameObject>();
    public Button validateButton;
    public Button cancelButton;
    public VoteManager voteManager;
    private VoteModelType actualModelType;

    public TMP_Dropdown TypeDd;
    public TMP_Dropdown TimerDd;
    public TMP_InputField titleInput;

    public SubjectSelector subjectSelector;

    public FlexibleAnimationController animationController;

    public Color greenColor;

    public void ChangeModel(Sprite sprite, VoteModelType type)
    {
        validateButton.interactable=true;

        // Index 1 takes the second LightDarkObject found on the validate button and its children,
        // in hierarchy order, so at least two must exist.
        validateButton.transform.GetComponentsInChildren<LightDarkObject>()[1].enabled=true;
        validateButton.transform.GetComponentInChildren<TextMeshProUGUI>().color=greenColor;
        modelImg.GetComponent<Image>().sprite = sprite;
        actualModelType = type;
    }

    /// <summary>
    /// Every listed model except the pressed one is reset; each entry must carry a Model component.
    /// </summary>
    public void UnselectButtons(GameObject modelPressed)
    {
        foreach (GameObject model in models)
        {
            if (model != modelPressed)
            {
                model.GetComponent<Model>().UnselectModel();
            }
        }
    }

    /// <summary>
    /// The type is stored first because the timer depends on it, and the room request is sent
    /// before the local player joins.
    /// </summary>
    public void ValidModel()
    {
        voteManager.voteManagerData.voteType = GetTypeVoteSelected();
        voteManager.votePanel.timerDuration = GetTimerDuration(voteManager.voteManagerData.voteType);
        OpenVoteRoom(voteManager.voteManagerData.voteType, actualModelType, voteManager.votePanel.timerDuration);
        voteManager.votePhase.JoinVote();
    }

    public void CancelModel()
    {
        voteManager.animationControllerBackground.SetAnimationState(false, voteManager.SetStatePlayerMovement);
    }

    public VoteType GetTypeVoteSelected()
    {
        // The dropdown index is cast straight to the enum, so the option order must follow
        // VoteType's order.
        return (VoteType)TypeDd.value;
    }

    /// <summary>
    /// Only the digits of the selected option text are kept. For example, "30s" gives 30: OBO
    /// returns 30, and ALL with 4 subjects returns 120. Any other type returns 10. For OBO or ALL,
    /// text with no digit makes int.Parse throw.
    /// </summary>
    public int GetTimerDuration(VoteType type)
    {
        string result = string.Empty;
        string input = TimerDd.options[TimerDd.value].text;

        for (int i = 0; i < input.Length; i++)
        {
            char c = input[i];

            if (char.IsDigit(c))
            {
                result += c;
            }
        }

        switch (type)
        {
            case VoteType.OBO:
                return int.Parse(result);
            case VoteType.ALL:
                return int.Parse(result) * voteManager.voteManagerData.subjects.Count;
            default :
                return 10;
        }
    }

    /// <summary>
    /// The model and type are stored before the payload is built, so later vote or result parsing
    /// uses the model sent here.
    /// </summary>
    public void OpenVoteRoom(VoteType voteType, VoteModelType modelType, int timerMax)
    {

        voteManager.voteManagerData.SetModelVote(modelType);

        voteManager.voteManagerData.SetTypeVote(voteType);
        
        OpenRoomProperties data = new OpenRoomProperties
        {
            voteType = voteType.ToString(),
            modelType = modelType,
            subjects = voteManager.voteManagerData.subjects,
            timerMax = timerMax,
            idVoteViewer = voteManager.voteManagerData.idVoteViewer,
            title = titleInput.text == "" ? "No title" : titleInput.text
        };

        // The field is cleared only after its text has been copied into the payload.
        titleInput.text = string.Empty;

        voteManager.voteTool.ChangeMode(VoteTool.Mode.Cancel, data.title);

        string json = JsonUtility.ToJson(data);
        // JsonUtility serializes only fields it supports, so the payload holds what
        // OpenRoomProperties exposes that way.
        voteManager.wsClient.CreateRequest("openRoomVote", json);
    }
}
