// The host's part: starts the stand-in device with the app's launcher activity on this console.
Android.App.Device.Run(typeof(DrameTia.Activities.Ralradex_Starter), System.Console.In, System.Console.Out);
