using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Net;
using System.IO;
using System.Reflection;
using System.Windows.Markup.Localizer;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;

using System.ComponentModel;

namespace TurboTax
{
    [Localizable(false)]
    class FunctionalTestHTTPListener
    {
        private static HttpListener _listener;
        private const string LocalInterviewServiceTestSuiteEndpoint = "http://127.0.0.1:3000/";
        private const string LocalInterviewServiceTestSuiteEndpointLocalHost = "http://localhost:3000/";
        private MainWin mainWin;

        /* The ErrorCode from the functional testing tool
           need to be in sync with FHandlErrorCode defined in FunctionalTestHandler.cs 
        */
        private object FTHandler = null;
        private Type FunctionalTestObjectType = null;
        private MethodInfo methodFunctionalTestRequestHandler = null;
        private static Dictionary<Type, string> ListnerErrors = new Dictionary<Type, string>();
        

        /* Initializes the Functional Test API 
         * """""""""""""""
         * """""""""""""""
         * IMPORTANT: Functional Testing DLL ***MUST*** be present in the StartUp Folder     
         * Libraries Check In : Please  Ensure Below
         * 1. Library Version Number Changes
         * 2. Testing DLL is checked-in the Deploy Folder
         * 3. Testing DLL Must be checked-in the  StartUp Folder(modify the build to add the file to startup folder)
         * 4. Testing DLL Changes Do not Build the TaxApp
         */
        public void Initialize(MainWin mainWindow)
        {
            try
            {
                mainWin = mainWindow;
                string startup = System.Windows.Forms.Application.StartupPath;
                Assembly asm = System.Reflection.Assembly.LoadFile(System.Windows.Forms.Application.StartupPath + "\\Intuit.Ctg.Wte.FunctionalTest.dll");
                FunctionalTestObjectType = asm.GetType("Intuit.Ctg.Wte.FunctionalTest.FunctionalTestHandler");
                FTHandler = Activator.CreateInstance(FunctionalTestObjectType);
                methodFunctionalTestRequestHandler = FunctionalTestObjectType.GetMethod("FunctionalTestRequestHandler");
                InitializeListenerErrors();
            }
            catch (Exception ex)
            {
                Intuit.Ctg.Map.Logger.Instance().Error("Unable to Initialize Functional Testing handler " + ex.ToString());
            }

        }

        /* Start Listener
         * """"""""""""""
         * """"""""""""""
         * 1. Start the Web Listener
         * 2. If already Started Return
         * 3. Based on the inputs from the Interview testing service "Starts" the listener
         * 4. Registers a Callback for continous listening of the requests
         */
        public void StartHttpListener()
        {
            /* Return if the service is already started */
            if (_listener != null && _listener.IsListening)
            {
                return;
            }
            /*IMPORTANT: START listening Registering callback has to KEPT inside the try block */
            try
            {
                _listener = new HttpListener();
                _listener.Prefixes.Add(FunctionalTestHTTPListener.LocalInterviewServiceTestSuiteEndpoint);
                 /* The Below EndPoint Handles the request in FireFox*/
                _listener.Prefixes.Add(FunctionalTestHTTPListener.LocalInterviewServiceTestSuiteEndpointLocalHost);
                _listener.Start();
                _listener.BeginGetContext(LocalInterviewServiceHttpRequestHandler, null);                
            }
            catch (Exception ex)
            {
                Intuit.Ctg.Map.Logger.Instance().Error("Unable to Start Listener to Listen Requests" + ex.ToString());
            }
        }  

        /* Listener Callback
         * """""""""""""""""
         * """""""""""""""""
         * 1. Check for the null and listening status
         * 2. Re-registers a Callback for continous listening of the requests
         * 3. Handle the request by invoking the Functional Test Service
         * 4. Add the Response
         */

        public void LocalInterviewServiceHttpRequestHandler(IAsyncResult asyncResult)
        {
            Object Response = null;
            byte[] responsebyte;
            // Each callback keeps its own context, so a request that arrives meanwhile is answered
            // on its own connection.
            HttpListenerContext clientRequestContext = null;
            try
            {
                if (_listener == null || !_listener.IsListening)
                {
                    return;
                }

                clientRequestContext = _listener.EndGetContext(asyncResult);
                _listener.BeginGetContext(LocalInterviewServiceHttpRequestHandler, null);
                HttpListenerRequest _clientRequest = clientRequestContext.Request;

                String TestRequest = _clientRequest.RawUrl;
                String RequestType = _clientRequest.HttpMethod;
                String ClientIpAddress = _clientRequest.LocalEndPoint.ToString();

                String postdata = String.Empty;

                if (_clientRequest.HttpMethod.ToUpper().Equals("POST"))
                {
                    postdata = new System.IO.StreamReader(_clientRequest.InputStream).ReadToEnd();
                }

                Response = methodFunctionalTestRequestHandler.Invoke(FTHandler, new object[] { TestRequest, postdata, mainWin });


            }
            catch (Exception ex)
            {
                Response = LookUpListenerErrors(ex);
                Console.WriteLine(ex);
            }
            // Without a context (the accept itself failed) there is no client to answer.
            if (clientRequestContext == null)
            {
                return;
            }
            // Writing response to the stream.
            responsebyte = System.Text.Encoding.ASCII.GetBytes(Response.ToString());

            // Adding permanent http response headers
            clientRequestContext.Response.ContentType = "text/plain";
            clientRequestContext.Response.OutputStream.Write(responsebyte, 0, responsebyte.Length);
            clientRequestContext.Response.OutputStream.Close();
        }


        private void InitializeListenerErrors()
        {
            ListnerErrors.Add(typeof(System.ArgumentException), "10001");
            ListnerErrors.Add(typeof(System.ArgumentNullException), "10002");
            ListnerErrors.Add(typeof(System.InvalidOperationException), "10003");
            ListnerErrors.Add(typeof(System.ObjectDisposedException), "10004");
            ListnerErrors.Add(typeof(System.Net.HttpListenerException), "10005");
            ListnerErrors.Add(typeof(System.MethodAccessException), "10006");
            ListnerErrors.Add(typeof(System.MissingFieldException), "10007");
            ListnerErrors.Add(typeof(System.MissingMethodException), "10008");
            ListnerErrors.Add(typeof(System.Reflection.TargetException), "10009");
            ListnerErrors.Add(typeof(System.NotSupportedException), "10010");
            ListnerErrors.Add(typeof(System.Reflection.AmbiguousMatchException), "10011");
           
        }

        private Object LookUpListenerErrors(Exception e)
        {
            if (ListnerErrors.ContainsKey(e.GetType()))
            {
                return ListnerErrors[e.GetType()] + e.ToString();
            }
            else
            {
                return "Unknown Exception 10000 " + e.ToString();
            }
        }
    }

}
