/*
 * Builds the vote UI in code where a Unity scene would be loaded. It first clears any earlier
 * scene, then creates one GameObject per script and fills every reference the scripts read. It
 * adds three notes, four model choices, dropdown options, hidden panels and two prefabs. Wiring
 * must finish before the final RunStart, because Start methods such as NoteMovement's lookup and
 * WS_Client's connect use what is in place at that moment.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity scene's part: creates and wires every object that the vote scripts reference,
/// with blank sprites for the art, then runs Start.
/// </summary>
public class VoteScene
{
    public VoteManager voteManager;
    /// <summary>
    /// Notes in creation order; note i holds the text "Idea i+1".
    /// </summary>
    public List<NoteMovement> notes = new List<NoteMovement>();
    public UserBubbleManager userBubbleManager;
    public TouchDetector touchDetector;
    public IconVoteViewer iconVoteViewer;
    public NotificationVote notificationVote;
    public LightDarkModeManager lightDarkModeManager;

    /// <summary>
    /// Creates an active GameObject registered in Scene.objects, parents it, and adds T through
    /// AddComponent, which runs T's Awake at once.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Panels start hidden unless shown is true, as for the background; FlexibleAnimationController
    /// shows or hides them later by setting their active state.
    /// </summary>
    static FlexibleAnimationController Panel(string name, bool shown = false)
    {
        FlexibleAnimationController animationController = Add<FlexibleAnimationController>(name);
        animationController.gameObject.SetActive(shown);
        return animationController;
    }

    /// <summary>
    /// Returns only after every object exists and Start has run; callers reach the objects through
    /// the fields above.
    /// </summary>
    public static VoteScene Build(string serverAddress)
    {
        // Destroys objects from any earlier Build and forgets which behaviours have started, so a
        // second Build starts fresh and Start runs again.
        Scene.New();
        VoteScene scene = new VoteScene();
        Add<GameManager>("GameManager");
        scene.lightDarkModeManager = Add<LightDarkModeManager>("LightDarkModeManager");
        Add<UserLogManager>("UserLogManager");

        VoteManager voteManager = scene.voteManager = Add<VoteManager>("VoteManager");
        VoteManager_Data data = voteManager.voteManagerData = Add<VoteManager_Data>("VoteManager_Data");
        voteManager.wsClient = Add<WS_Client>("WS_Client");
        // Set before RunStart, since WS_Client.Start connects to whatever address is set at that
        // point.
        voteManager.wsClient.serverAddress = serverAddress;
        // The GameManager added above is active and in Scene.objects, so FindObjectOfType returns
        // it.
        voteManager.gameManager = Object.FindObjectOfType<GameManager>();
        voteManager.cameraController = Add<CameraController>("Camera");
        voteManager.animationControllerBackground = Panel("Background", true);
        voteManager.voteViewerCollector = Add<VoteViewerCollector>("VoteViewerCollector");
        voteManager.voteTool = Add<VoteTool>("VoteTool");
        // Child of VoteTool; VoteTool.ChangeMode writes the open vote's title here.
        voteManager.voteTool.titleText = Add<TextMeshProUGUI>("Title", voteManager.voteTool.transform);

        SubjectSelector subjectSelector = voteManager.subjectSelector = Add<SubjectSelector>("SubjectSelector");
        subjectSelector.voteManagerData = data;
        subjectSelector.selectSubjectBorder = Panel("SelectSubjectBorder").gameObject;
        subjectSelector.validateBtn = Add<Button>("Validate", subjectSelector.transform);
        // Three notes, each a NoteGestion holding the text plus a NoteMovement with a border
        // image.
        for (int i = 0; i < 3; i++)
        {
            NoteGestion note = Add<NoteGestion>("Note " + i);
            note.note = Add<TMP_InputField>("Text", note.transform);
            note.note.text = "Idea " + (i + 1);
            // Added to the same object as NoteGestion because NoteMovement's click handler fetches
            // the note with GetComponent<NoteGestion>.
            NoteMovement noteMovement = note.gameObject.AddComponent<NoteMovement>();
            noteMovement.border = Add<Image>("Border", note.transform);
            // Alpha 0 marks the note as unselected; NoteMovement switches it between 0 and 1.
            noteMovement.border.color = new Color(1, 1, 1, 0);
            scene.notes.Add(noteMovement);
        }

        ModelPicker modelPicker = voteManager.modelPicker = Add<ModelPicker>("ModelPicker");
        modelPicker.voteManager = voteManager;
        modelPicker.subjectSelector = subjectSelector;
        modelPicker.animationController = modelPicker.gameObject.AddComponent<FlexibleAnimationController>();
        modelPicker.modelImg = Add<Image>("ModelImage", modelPicker.transform).gameObject;
        // Color32 converts to Color by dividing each byte by 255, so (0, 176, 80, 255) becomes
        // about (0, 0.69, 0.31, 1).
        modelPicker.greenColor = new Color32(0, 176, 80, 255);
        // This order fixes the indices of modelPicker.models: 0 SWOT, 1 KANO, 2 YN, 3 POID_TOP.
        foreach (VoteModelType type in new[] { VoteModelType.SWOT, VoteModelType.KANO, VoteModelType.YN, VoteModelType.POID_TOP })
        {
            Model model = Add<Model>(type.ToString(), modelPicker.transform);
            model.modelType = type;
            model.modelImage = new Sprite();
            model.modelPicker = modelPicker;
            model.button = model.gameObject.AddComponent<Image>();
            model.lightDarkObject = model.gameObject.AddComponent<LightDarkObject>();
            model.lightDarkObject.lightColor = new Color(0.9f, 0.9f, 0.9f, 1);
            model.lightDarkObject.darkColor = new Color(0.3f, 0.3f, 0.3f, 1);
            modelPicker.models.Add(model.gameObject);
        }
        // Options follow the VoteType enum order (OBO 0, ALL 1), so casting a VoteType to int
        // selects the matching option.
        modelPicker.TypeDd = Add<TMP_Dropdown>("Type", modelPicker.transform);
        modelPicker.TypeDd.options.Add(new TMP_Dropdown.OptionData("OBO"));
        modelPicker.TypeDd.options.Add(new TMP_Dropdown.OptionData("ALL"));
        modelPicker.TimerDd = Add<TMP_Dropdown>("Timer", modelPicker.transform);
        modelPicker.TimerDd.options.Add(new TMP_Dropdown.OptionData("30 sec"));
        modelPicker.TimerDd.options.Add(new TMP_Dropdown.OptionData("1 min"));
        modelPicker.titleInput = Add<TMP_InputField>("TitleInput", modelPicker.transform);
        modelPicker.cancelButton = Add<Button>("Cancel", modelPicker.transform);
        modelPicker.validateButton = Add<Button>("Validate", modelPicker.transform);
        // Starts disabled so that picking a model can be seen to enable it.
        modelPicker.validateButton.interactable = false;
        Add<LightDarkObject>("Background", modelPicker.validateButton.transform);
        Add<LightDarkObject>("ActiveBackground", modelPicker.validateButton.transform).enabled = false;
        Add<TextMeshProUGUI>("Text", modelPicker.validateButton.transform).text = "Validate";

        // One ButtonManager is shared: VotePhase and VotePanel get the same instance.
        ButtonManager buttonManager = Add<ButtonManager>("ButtonManager");
        buttonManager.animationControllerVoting = Panel("Voting");
        buttonManager.animationControllerSendComment = Panel("SendComment");
        buttonManager.animationControllerAskComment = Panel("AskComment");
        buttonManager.animationControllerShowComment = Panel("ShowComment");
        buttonManager.animationControllerResult = Panel("Result");
        buttonManager.animationControllerEnd = Panel("End");
        buttonManager.askCommentBtn = Add<Button>("AskCommentButton", buttonManager.transform);
        buttonManager.showCommentBtn = Add<Button>("ShowCommentButton", buttonManager.transform);

        // Both waiting room panels start hidden; Program checks the Show panel after validation.
        WaitingRoom waitingRoom = voteManager.waitingRoom = Add<WaitingRoom>("WaitingRoom");
        waitingRoom.animationControllerHide = Panel("WaitingRoomHide");
        waitingRoom.animationControllerShow = Panel("WaitingRoomShow");
        VotePhase votePhase = voteManager.votePhase = Add<VotePhase>("VotePhase");
        votePhase.buttonManager = buttonManager;
        votePhase.waitingRoom = waitingRoom;
        // VotePhase uses the VoteManager's WS_Client, so its joinRoomVote request queues in the
        // same send chain as any other request.
        votePhase.wsClient = voteManager.wsClient;

        VotePanel votePanel = voteManager.votePanel = Add<VotePanel>("VotePanel");
        votePanel.animationController = votePanel.gameObject.AddComponent<FlexibleAnimationController>();
        votePanel.buttonManager = buttonManager;
        votePanel.commentManager = Add<CommentManager>("CommentManager", votePanel.transform);
        votePanel.commentManager.userCommentPanel = new GameObject("UserComment");
        votePanel.voteManagerData = data;
        // Plain child object whose children are the tokens; VotePanel.ShowTokenUser clears them
        // and adds one per vote of the shown user.
        votePanel.tokenContainer = new GameObject("Tokens").transform;
        votePanel.tokenContainer.parent = votePanel.transform;
        votePanel.prefabToken = Add<Image>("Token").gameObject;
        // ToPrefab takes the token out of Scene.objects, so RunStart and FindObjectOfType skip it;
        // only the copies Instantiate makes under tokenContainer join the scene.
        Scene.ToPrefab(votePanel.prefabToken);
        Transform participants = new GameObject("Participants").transform;
        participants.parent = votePanel.transform;
        UserBubbleManager userBubbleManager = scene.userBubbleManager = Add<UserBubbleManager>("UserBubbleManager", participants);
        // In the bubble prefab, the highlight is disabled and the comment icon inactive; copies
        // keep both because Instantiate carries over activeSelf and field values such as enabled.
        UserBubble bubble = Add<UserBubble>("UserBubble");
        bubble.highlightImg = Add<Image>("Highlight", bubble.transform);
        bubble.highlightImg.enabled = false;
        bubble.imgUser = Add<Image>("UserImage", bubble.transform);
        bubble.iconComment = new GameObject("CommentIcon");
        bubble.iconComment.transform.parent = bubble.transform;
        bubble.iconComment.SetActive(false);
        // When copied, the bubble's references to its own children are remapped to the copy's
        // children.
        Scene.ToPrefab(bubble.gameObject);
        userBubbleManager.prefabUserBubble = bubble.gameObject;
        scene.touchDetector = Add<TouchDetector>("TouchDetector");
        scene.touchDetector.votePanel = votePanel;
        scene.touchDetector.userBubbleManager = userBubbleManager;

        VoteViewerManager voteViewerManager = Add<VoteViewerManager>("VoteViewerManager");
        // A single viewer at id 0, hidden; VoteViewerManager addresses viewers by list index.
        voteViewerManager.voteViewers.Add(new GameObject("VoteViewer"));
        voteViewerManager.voteViewers[0].SetActive(false);
        scene.iconVoteViewer = Add<IconVoteViewer>("IconVoteViewer");
        scene.iconVoteViewer.voteIcon = scene.iconVoteViewer.gameObject.AddComponent<Image>();
        scene.iconVoteViewer.listIcon = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        scene.iconVoteViewer.voteViewerManager = voteViewerManager;

        scene.notificationVote = Add<NotificationVote>("NotificationVote");
        scene.notificationVote.voteManager = voteManager;
        // Runs Start once on every enabled behaviour of an active object, prefabs excepted;
        // WS_Client begins its connect here.
        Scene.RunStart();
        return scene;
    }
}
