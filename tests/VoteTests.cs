/*
 * Tests the vote feature's subject picking, model picking, room opening, participants, icons and
 * vote data against a scene built for each test and a local WebSocket server that records incoming
 * requests. xUnit creates a new VoteTests instance per test, so every test gets its own server,
 * scene and data. Tests call the components' pointer handlers directly with one shared event
 * object, then assert on UI state or on requests fetched through WaitFor. WaitFor returns what has
 * arrived once the expected count is reached or five seconds pass, so a missing request fails the
 * assertion rather than hanging.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// One scene a process, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class VoteTests
{
    /// <summary>
    /// Field initializers run before the constructor body, so the server's address exists when the
    /// scene is built with it below.
    /// </summary>
    readonly VoteServer server = new VoteServer();
    readonly VoteScene scene;
    readonly VoteManager voteManager;
    readonly VoteManager_Data data;
    /// <summary>
    /// The same event object is passed to every handler; no test sets any of its properties.
    /// </summary>
    readonly PointerEventData click = new PointerEventData();

    public VoteTests()
    {
        scene = VoteScene.Build(server.address);
        voteManager = scene.voteManager;
        data = voteManager.voteManagerData;
    }

    /// <summary>
    /// Enumerating a Unity Transform yields its direct children, so this counts the tokens placed
    /// in the container.
    /// </summary>
    int TokensShown() => voteManager.votePanel.tokenContainer.Cast<Transform>().Count();

    [Fact]
    public void SelectSubjects()
    {
        SubjectSelector subjectSelector = voteManager.subjectSelector;
        subjectSelector.ToggleSelectSubject(true);
        Assert.True(subjectSelector.selectSubjectBorder.activeSelf);
        // With nothing picked the validate button is expected to be disabled; after three picks it
        // is enabled.
        Assert.False(subjectSelector.validateBtn.interactable);
        scene.notes[2].OnPointerClick(click);
        scene.notes[1].OnPointerClick(click);
        scene.notes[0].OnPointerClick(click);
        Assert.True(subjectSelector.validateBtn.interactable);
        // Clicking note 1 a second time unpicks it, leaving notes 2 and 0; the expected list
        // numbers the remaining picks 0 and 1 in the order they were first clicked.
        scene.notes[1].OnPointerClick(click);
        subjectSelector.SetSubjectsFromSelection();
        Assert.Equal(new[] { "0 Idea 3", "1 Idea 1" }, data.subjects.Select(s => s.id + " " + s.name));

        // With selection mode off, borders are expected fully transparent and a click must not add
        // a subject, so the list ends empty.
        subjectSelector.ToggleSelectSubject(false);
        Assert.All(scene.notes, note => Assert.Equal(0, note.border.color.a));
        scene.notes[1].OnPointerClick(click);
        subjectSelector.SetSubjectsFromSelection();
        Assert.Empty(data.subjects);
    }

    [Fact]
    public void PickModel()
    {
        ModelPicker modelPicker = voteManager.modelPicker;
        Model swot = modelPicker.models[0].GetComponent<Model>();
        Model kano = modelPicker.models[1].GetComponent<Model>();
        swot.OnPointerDown(click);
        kano.OnPointerClick(click);
        // A selected model's button is its light colour darkened by 0.2 on each of red, green and
        // blue with alpha kept, e.g. light (1, 1, 1, 1) becomes (0.8, 0.8, 0.8, 1). The model that
        // only got a pointer-down keeps its plain light colour.
        Assert.Equal(kano.lightDarkObject.lightColor - new Color(0.2f, 0.2f, 0.2f, 0), kano.button.color);
        Assert.Equal(swot.lightDarkObject.lightColor, swot.button.color);
        Assert.Same(kano.modelImage, modelPicker.modelImg.GetComponent<Image>().sprite);
        Assert.True(modelPicker.validateButton.interactable);
        Assert.Equal(modelPicker.greenColor, modelPicker.validateButton.GetComponentInChildren<TextMeshProUGUI>().color);
    }

    [Fact]
    public void DarkModeTakesTheDarkColour()
    {
        // Mode 1 makes the buttons take their dark colours, as the assertions below expect.
        scene.lightDarkModeManager.currentMode = 1;
        Model swot = voteManager.modelPicker.models[0].GetComponent<Model>();
        Model yn = voteManager.modelPicker.models[2].GetComponent<Model>();
        swot.OnPointerClick(click);
        // Selecting a second model returns the first to its plain colour.
        yn.OnPointerClick(click);
        Assert.Equal(yn.lightDarkObject.darkColor - new Color(0.2f, 0.2f, 0.2f, 0), yn.button.color);
        Assert.Equal(swot.lightDarkObject.darkColor, swot.button.color);
    }

    [Fact]
    public void OpenVoteRoom()
    {
        ModelPicker modelPicker = voteManager.modelPicker;
        voteManager.subjectSelector.ToggleSelectSubject(true);
        scene.notes[0].OnPointerClick(click);
        scene.notes[1].OnPointerClick(click);
        voteManager.subjectSelector.SetSubjectsFromSelection();
        modelPicker.models[1].GetComponent<Model>().OnPointerClick(click);
        // Dropdown index 1 and timer index 0 are expected to be sent as vote type "ALL" and a 60
        // timer.
        modelPicker.TypeDd.value = 1;
        modelPicker.TimerDd.value = 0;
        modelPicker.titleInput.text = "Retro";
        modelPicker.ValidModel();

        // Opening a room is expected to send the open request first and then a join request.
        List<Request> requests = server.WaitFor(2);
        Assert.Equal(new[] { "openRoomVote", "joinRoomVote" }, requests.Select(r => r.type));
        OpenRoomProperties sent = JsonConvert.DeserializeObject<OpenRoomProperties>(requests[0].data);
        Assert.Equal(("ALL", VoteModelType.KANO, 60, "Retro", 2), (sent.voteType, sent.modelType, sent.timerMax, sent.title, sent.subjects.Count));
        Assert.Equal(VoteModelType.KANO, data.modelTypeSelected);
        // The title input is cleared once the room is opened.
        Assert.Equal("", modelPicker.titleInput.text);
        Assert.Equal((VoteTool.Mode.Cancel, "Retro"), (voteManager.voteTool.mode, voteManager.voteTool.titleText.text));
        Assert.True(voteManager.waitingRoom.animationControllerShow.gameObject.activeSelf);
    }

    [Fact]
    public void TimerDurationAndEmptyTitle()
    {
        ModelPicker modelPicker = voteManager.modelPicker;
        data.SetSubject(new List<Subject> { new Subject(), new Subject(), new Subject() });
        modelPicker.TimerDd.value = 1;
        // With timer index 1 and three subjects, OBO is expected to give 1, ALL 3, and a vote type
        // outside the enum 10.
        Assert.Equal(1, modelPicker.GetTimerDuration(VoteType.OBO));
        Assert.Equal(3, modelPicker.GetTimerDuration(VoteType.ALL));
        Assert.Equal(10, modelPicker.GetTimerDuration((VoteType)5));

        // The title input is empty here, so the request is expected to carry "No title".
        modelPicker.OpenVoteRoom(VoteType.OBO, VoteModelType.YN, 30);
        Assert.Equal("No title", JsonConvert.DeserializeObject<OpenRoomProperties>(server.WaitFor(1)[0].data).title);
    }

    [Fact]
    public void CancelModelPicker()
    {
        // Showing the background with this callback turns camera interaction off; cancelling the
        // picker is expected to hide the background and turn it back on.
        voteManager.animationControllerBackground.SetAnimationState(true, voteManager.SetStatePlayerMovement);
        Assert.False(voteManager.cameraController.allInteraction);
        voteManager.modelPicker.CancelModel();
        Assert.False(voteManager.animationControllerBackground.gameObject.activeSelf);
        Assert.True(voteManager.cameraController.allInteraction);
    }

    [Fact]
    public void JoinFromNotification()
    {
        voteManager.votePanel.animationController.SetAnimationState(true);
        voteManager.votePhase.buttonManager.animationControllerEnd.SetAnimationState(true);
        // Joining from the notification is expected to close both open panels and the
        // notification, show the waiting room, and send exactly one join request; Single throws if
        // there are none or several.
        scene.notificationVote.JoiningVote();
        Assert.False(scene.notificationVote.gameObject.activeSelf);
        Assert.False(voteManager.votePanel.animationController.gameObject.activeSelf);
        Assert.False(voteManager.votePhase.buttonManager.animationControllerEnd.gameObject.activeSelf);
        Assert.True(voteManager.waitingRoom.animationControllerShow.gameObject.activeSelf);
        Assert.Equal("joinRoomVote", server.WaitFor(1).Single().type);
    }

    [Fact]
    public void Participants()
    {
        UserBubbleManager userBubbleManager = scene.userBubbleManager;
        ButtonManager buttonManager = voteManager.votePanel.buttonManager;
        userBubbleManager.SpawnUserBubbles(new List<VoteParticipant> { new VoteParticipant { id = 1 } });
        // Spawning again with id 1 repeated is expected to leave two bubbles in total, one for
        // each distinct id.
        userBubbleManager.SpawnUserBubbles(new List<VoteParticipant> { new VoteParticipant { id = 1 }, new VoteParticipant { id = 2 } });
        Scene.RunStart();
        Assert.Equal(2, userBubbleManager.transform.Cast<Transform>().Count());
        UserBubble first = userBubbleManager.userBubbles[0];
        UserBubble second = userBubbleManager.userBubbles[1];
        // User 1 has two votes without a comment and user 2 has one vote with a comment, which
        // sets the token counts and button states checked below.
        data.SetVotes("{\"votes\":[{\"idUser\":1,\"comment\":\"\"},{\"idUser\":1,\"comment\":\"\"},{\"idUser\":2,\"comment\":\"Why not\"}]}");
        userBubbleManager.ManageCommentIcon(data.votes);

        first.OnPointerClick(click);
        // Picking user 1 shows their two tokens and enables asking for a comment, but showing a
        // comment stays disabled since neither vote has one.
        Assert.Equal((true, false, 2, true, false), (first.highlightImg.enabled, second.highlightImg.enabled, TokensShown(), buttonManager.askCommentBtn.interactable, buttonManager.showCommentBtn.interactable));
        second.OnPointerClick(click);
        Assert.Equal((false, true, 1, true), (first.highlightImg.enabled, second.highlightImg.enabled, TokensShown(), buttonManager.showCommentBtn.interactable));
        // Clicking the highlighted bubble again is expected to deselect it and clear the tokens.
        second.OnPointerClick(click);
        Assert.Equal((false, 0, false), (second.highlightImg.enabled, TokensShown(), buttonManager.askCommentBtn.interactable));

        // After marking user 1 as having a comment, picking them enables the show-comment button.
        userBubbleManager.ManageCommentIcon(1);
        first.OnPointerClick(click);
        Assert.True(buttonManager.showCommentBtn.interactable);
        // A click on the touch detector is expected to clear the selection, disable show-comment
        // and hide the detector.
        scene.touchDetector.OnPointerClick(click);
        Assert.Equal((false, 0, false, false), (first.highlightImg.enabled, TokensShown(), buttonManager.showCommentBtn.interactable, scene.touchDetector.gameObject.activeSelf));
    }

    [Fact]
    public void VoteViewerIcon()
    {
        IconVoteViewer iconVoteViewer = scene.iconVoteViewer;
        GameObject voteViewer = iconVoteViewer.voteViewerManager.voteViewers[0];
        // YN is expected to map to icon 2 and POID_TOP to icon 0.
        iconVoteViewer.SetImageIcon(VoteModelType.YN);
        Assert.Same(iconVoteViewer.listIcon[2], iconVoteViewer.voteIcon.sprite);
        iconVoteViewer.SetImageIcon(VoteModelType.POID_TOP);
        Assert.Same(iconVoteViewer.listIcon[0], iconVoteViewer.voteIcon.sprite);

        // Each click toggles the first viewer, the icon turning green while it is open and white
        // when closed.
        iconVoteViewer.OnPointerClick(click);
        Assert.True(voteViewer.activeSelf);
        Assert.Equal(new Color32(0, 176, 80, 255), iconVoteViewer.voteIcon.color);
        iconVoteViewer.OnPointerClick(click);
        Assert.False(voteViewer.activeSelf);
        Assert.Equal(Color.white, iconVoteViewer.voteIcon.color);
    }

    [Fact]
    public void VoteData()
    {
        // Under KANO, two SetVotes calls are expected to append, giving users 1 and 2, each parsed
        // as a PositionVote.
        data.SetModelVote(VoteModelType.KANO);
        data.SetVotes("{\"votes\":[{\"idUser\":1,\"comment\":\"Must have\"}]}");
        data.SetVotes("{\"votes\":[{\"idUser\":2,\"comment\":\"\"}]}");
        Assert.Equal(new[] { 1, 2 }, data.votes.Select(v => v.idUser));
        Assert.All(data.votes, vote => Assert.IsType<PositionVote>(vote));
        // Results arrive as groups; the groups here hold 1 and 2 entries.
        data.SetResults("{\"results\":[[{\"idUser\":1}],[{\"idUser\":1},{\"idUser\":2}]]}");
        Assert.Equal(new[] { 1, 2 }, data.results.Select(group => group.Count));
        Assert.IsType<PositionVote>(data.results[1][1]);
        data.SetTypeVote("ALL");
        Assert.Equal(VoteType.ALL, data.voteType);
        // The first argument is expected to become the vote phase and the second the remake phase.
        data.SetPhase(2, 1);
        Assert.Equal((2, 1), (data.phase.votePhase, data.phase.remakeVotePhase));
    }

    [Fact]
    public void UnknownModelIsLoggedAndChangesNothing()
    {
        data.SetModelVote(VoteModelType.YN);
        data.SetVotes("{\"votes\":[{\"idUser\":1,\"comment\":\"\"}]}");
        data.SetResults("{\"results\":[[{\"idUser\":1}]]}");
        // Model value 9 is outside the enum, so the calls after it are expected to keep the
        // earlier single vote, leave the results empty and add two log entries.
        data.SetModelVote((VoteModelType)9);
        data.SetVotes("{\"votes\":[{\"idUser\":2,\"comment\":\"\"}]}");
        data.SetResults("{\"results\":[[{\"idUser\":2}]]}");
        Assert.Equal(1, data.votes.Single().idUser);
        Assert.Empty(data.results);
        Assert.Equal(2, UserLogManager.Instance.logs.Count);
    }
}
