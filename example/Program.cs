/*
 * Plays one user's vote against a local VoteServer. It builds the scene, picks notes 0 and 2 as
 * subjects and the second model, then validates with type ALL and the first timer. Next it hands
 * the data hub participants, votes and results as JSON. Last it clicks a bubble, the background
 * and the viewer icon, printing what is shown after each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;

// Plays one user's vote on the scene, as its buttons and the user's clicks would call the scripts.
VoteServer server = new VoteServer();
// Build ends with Scene.RunStart, so WS_Client starts connecting to server.address before any
// request is made.
VoteScene scene = VoteScene.Build(server.address);
VoteManager voteManager = scene.voteManager;
VoteManager_Data data = voteManager.voteManagerData;
ModelPicker modelPicker = voteManager.modelPicker;
PointerEventData click = new PointerEventData();

// NoteMovement ignores clicks unless the selector is in selection mode, so the mode is switched on
// before the notes are clicked.
voteManager.subjectSelector.ToggleSelectSubject(true);
// Each click adds its note to the selection and sets its border alpha to 1; a second click on the
// same note would remove it and set the alpha back to 0.
scene.notes[0].OnPointerClick(click);
scene.notes[2].OnPointerClick(click);
voteManager.subjectSelector.SetSubjectsFromSelection();
voteManager.subjectSelector.ToggleSelectSubject(false);
Console.WriteLine("Subjects: " + string.Join(", ", data.subjects.Select(s => s.id + " " + s.name)));

// Index 1 is KANO, following the order VoteScene adds the models in; the validate button starts
// disabled, so the print shows whether picking changed it.
modelPicker.models[1].GetComponent<Model>().OnPointerClick(click);
Console.WriteLine($"Model picked: {modelPicker.models[1].name}, validate {(modelPicker.validateButton.interactable ? "enabled" : "disabled")}");

// (int)VoteType.ALL is 1, the index of the ALL option in TypeDd; timer index 0 is the "30 sec"
// option.
modelPicker.TypeDd.value = (int)VoteType.ALL;
modelPicker.TimerDd.value = 0;
modelPicker.titleInput.text = "Next sprint";
modelPicker.ValidModel();
server.WaitFor(2);
Console.WriteLine($"Vote room opened: {data.voteType}, {voteManager.votePanel.timerDuration} s, tool shows \"{voteManager.voteTool.titleText.text}\", waiting room {(voteManager.waitingRoom.animationControllerShow.gameObject.activeSelf ? "shown" : "hidden")}");

// What the server would send during the vote, handed to the data hub as text.
data.participants = JsonConvert.DeserializeObject<List<VoteParticipant>>("[{\"id\":1},{\"id\":2},{\"id\":3}]");
scene.userBubbleManager.SpawnUserBubbles(data.participants);
// Starts only the newly spawned bubbles, because RunStart skips behaviours that have already run
// Start.
Scene.RunStart();
data.SetVotes("{\"votes\":[{\"idUser\":1,\"comment\":\"\"},{\"idUser\":1,\"comment\":\"Must have\"},{\"idUser\":2,\"comment\":\"\"}]}");
scene.userBubbleManager.ManageCommentIcon(data.votes);
data.SetResults("{\"results\":[[{\"idUser\":1,\"comment\":\"\"}],[{\"idUser\":1,\"comment\":\"\"},{\"idUser\":2,\"comment\":\"\"}]]}");
Console.WriteLine($"Participants: {scene.userBubbleManager.userBubbles.Count} bubbles, {data.votes.Count} votes, {data.results.Count} result groups");

string Shown() => $"{voteManager.votePanel.tokenContainer.Cast<Transform>().Count()} tokens shown, ask comment {(voteManager.votePanel.buttonManager.askCommentBtn.interactable ? "on" : "off")}, show comment {(voteManager.votePanel.buttonManager.showCommentBtn.interactable ? "on" : "off")}";
scene.userBubbleManager.userBubbles[0].OnPointerClick(click);
Console.WriteLine("Bubble of user 1 clicked: " + Shown());
scene.touchDetector.OnPointerClick(click);
Console.WriteLine("Background clicked: " + Shown());

scene.iconVoteViewer.SetImageIcon(data.modelTypeSelected);
GameObject voteViewer = scene.iconVoteViewer.voteViewerManager.voteViewers[0];
scene.iconVoteViewer.OnPointerClick(click);
Console.WriteLine("Vote viewer icon clicked: viewer " + (voteViewer.activeSelf ? "shown" : "hidden"));
scene.iconVoteViewer.OnPointerClick(click);
Console.WriteLine("Vote viewer icon clicked again: viewer " + (voteViewer.activeSelf ? "shown" : "hidden"));
