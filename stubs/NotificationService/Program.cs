// Starts the stand-in for the notification web service: URL SECRET MESSAGES_JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;

using Skeleton.Mobile.Framework.Stubs;

NotificationService service = new NotificationService(args[1]);
service.Messages.AddRange(JsonSerializer.Deserialize<List<StoredMessage>>(File.ReadAllText(args[2])));
service.Start(args[0]);
Console.WriteLine("Notification service stand-in listening on " + args[0]);
Thread.Sleep(Timeout.Infinite);
