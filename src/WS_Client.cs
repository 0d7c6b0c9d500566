/*
 * Keeps one WebSocket to serverAddress and sends JSON requests in call order. Each send awaits the
 * previous send's task, and the chain begins with the connect started in Start. If the connect
 * fails, it is only logged; each later request then finds the socket closed and is logged and
 * dropped.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Socket to the vote server; requests go out in call order once the connection is open.
/// </summary>
public class WS_Client : MonoBehaviour
{
    public string serverAddress = "ws://localhost:8080/";
    ClientWebSocket webSocket = new ClientWebSocket();
    Task sending = Task.CompletedTask;

    void Start()
    {
        sending = Connect();
    }

    async Task Connect()
    {
        try
        {
            await webSocket.ConnectAsync(new Uri(serverAddress), CancellationToken.None);
        }
        catch (Exception e)
        {
            Debug.LogError("Vote server not reached at " + serverAddress + " : " + e.Message);
        }
    }

    public void CreateRequest(string type, string data)
    {
        // For example, CreateRequest("joinRoomVote", "") sends {"type":"joinRoomVote","data":""}
        // once every earlier request has finished.
        sending = Send(sending, JsonConvert.SerializeObject(new { type, data }));
    }

    async Task Send(Task previous, string message)
    {
        await previous;
        if (webSocket.State != WebSocketState.Open)
        {
            Debug.LogError("Not connected, request not sent : " + message);
            return;
        }
        await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None);
    }
}
