/*
 * Base component for one HTTP call to the web server. A subclass supplies the body in
 * MakeSendingPacket and handles the reply in ProcessResponse. SendRequest starts a coroutine that
 * may wait on a static lock, then sends the request with connect and request timeouts. The request
 * is a POST with encrypted JSON, or a GET when the body is null. OnRequestFinished releases the
 * lock and maps transport states and HTTP codes to error data. It then decrypts, decompresses and
 * parses the reply, checks its result code, hands errors to m_CallBack and destroys this
 * component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    /// <summary>
    /// Network Communication Logic for Web Server API(Http).
    /// </summary>
    public abstract class ProtocolBase : MonoBehaviour
    {
        /// <summary>
        /// Seconds allowed to open the connection. The whole-request limit is separate and defaults
        /// to NETWORK_TIMEOUT when m_RequestTimeout is 0.
        /// </summary>
        protected const int NETWORK_CONNECT_TIMEOUT = 10;
        protected const int NETWORK_TIMEOUT = 30;

        /// <summary>
        /// Keys written into the request body or read from error replies.
        /// </summary>
        protected const string PROTOCOLID_KEYSTRING = "ProtocolID";
        protected const string MARKETTYPE_KEYSTRING = "MarketType";
        protected const string CLIENTVERSION_KEYSTRING = "ClientVersion";
        protected const string LASTCLIENTVERSION_KEYSTRING = "LastClientVersion";
        protected const string CLIENTMARKETURL_KEYSTRING = "MarketURL";
        protected const string CODEDATAVERSION_KEYSTRING = "CodeDataVersion";

        /// <summary>
        /// Keys read from the reply. A ResCode of 0 means success.
        /// </summary>
        protected const string RESCODE_KEYSTRING = "ResCode";
        protected const string RESMSG_KEYSTRING = "ResMessage";
        protected const string LASTNOTICEID_KEYSTRING = "NoticeID";

        protected const string STATE_KEYSTRING = "State";
        protected const string STATE_STARTTIME_KEYSTRING = "StateStartTime";
        protected const string STATE_DURATION_KEYSTRING = "StateDurationTime";
        protected const string TIME_KEYSTRING = "Time";

        /// <summary>
        /// Set by Pause. While it is set, the next request to start takes the shared lock below, so
        /// requests started after it wait until it finishes.
        /// </summary>
        protected static bool m_IsFirstAction = false;

        /// <summary>
        /// Does the encryption, decryption and compression for this request, so it must be set
        /// before SendRequest.
        /// </summary>
        public HttpNetworkManager m_NetworkMgr = null;

        // 통신 관련 데이터
        public string m_URL;					// 통신 URL.
        /// <summary>
        /// Seconds, where 0 means NETWORK_TIMEOUT. It is also the elapsed time after which download
        /// progress is shown.
        /// </summary>
        public float m_RequestTimeout = 0;                  // Request Timeout
        /// <summary>
        /// Receives the error data on every failure path. Whether success reaches it is up to the
        /// subclass's ProcessResponse.
        /// </summary>
        public Action<CommonCBData> m_CallBack = null;		// 성공, 실패 CallBack.
        /// <summary>
        /// Only used to name the request in log lines.
        /// </summary>
        protected int m_HeaderID = 0;
        /// <summary>
        /// Shared by all instances. While it is true, every new request waits in StartRequest.
        /// </summary>
        protected static bool m_IsProcessing = false;
        /// <summary>
        /// True from send until finish. Update only counts time while it is set.
        /// </summary>
        private bool m_StartRequest = false;
        /// <summary>
        /// Marks the one instance that set m_IsProcessing, so only that instance clears the lock.
        /// </summary>
        private bool m_HoldsLock = false;
        /// <summary>
        /// Seconds since the request was sent, counted in Update. It is read by the progress
        /// handler and logged to analytics on failure.
        /// </summary>
        private float m_RequestTimer = 0f; // 통신 Timeout Count.

        #region Main

        /// <summary>
        /// Return dictionary data to be sent as a packet.
        /// </summary>
        protected abstract Dictionary<string, object> MakeSendingPacket();

        /// <summary>
        /// Handle the response data of a successful request.
        /// </summary>
        protected virtual void ProcessResponse(Dictionary<string, object> dataDict)
        {
        }

        /// <summary>
        /// Add the fields that every packet carries.
        /// </summary>
        protected virtual void AppendCommonSendingFields(Dictionary<string, object> dataDict)
        {
            // Every POST body gets the market, client version and code data version. A subclass
            // whose body already has one of these keys makes Add throw.
            dataDict.Add(MARKETTYPE_KEYSTRING, (int)GL.Inst.ClientMarket);
            dataDict.Add(CLIENTVERSION_KEYSTRING, GL.Inst.ClientVersion);
            dataDict.Add(CODEDATAVERSION_KEYSTRING, DM.Inst.ConfigData.CodeDataVersion);
        }

        #endregion Main

        /// <summary>
        /// Blocks nothing by itself. It only makes the next request that gets past the wait take
        /// the lock.
        /// </summary>
        public static void Pause()
        {
            m_IsFirstAction = true;
        }

        void Update()
        {
            if (!m_StartRequest)
                return;

            // Uses Time.deltaTime, so the count follows Unity's scaled game time.
            m_RequestTimer += Time.deltaTime;
        }

        #region Network
        
        /// <summary>
        /// Start HttpWebRequest
        /// </summary>
        public virtual void SendRequest()
        {
            // A caller can set m_RequestTimeout before this call to use its own limit.
            if (m_RequestTimeout == 0)
                m_RequestTimeout = NETWORK_TIMEOUT;

            StartCoroutine(StartRequest());
        }

        private IEnumerator StartRequest()
        {
            // Checks once per frame while another request holds the lock.
            while(m_IsProcessing)
            {
                yield return null;
            }

            // The lock is taken only after Pause. Otherwise this request runs without making later
            // requests wait.
            if(m_IsFirstAction)
            {
                m_IsProcessing = true;
                m_HoldsLock = true;
            }

            // A null body selects GET. Any dictionary, even an empty one, selects POST with the
            // common fields added.
            Dictionary<string, object> reqDataDict = MakeSendingPacket();
            var request = new BestHTTP.HTTPRequest(new Uri(m_URL), OnRequestFinished);

            if (reqDataDict != null)
            {
                AppendCommonSendingFields(reqDataDict);

                byte[] byteJsonData = JsonUtil.JsonObjectToByteArray(reqDataDict);
                // Logged before encryption, so the plain JSON appears in the log.
                GL.Inst.DebugLog(string.Format("ProtocolBase::SendRequest({0}): {1}", HeaderIDs.GetHeaderIDString(m_HeaderID), System.Text.Encoding.UTF8.GetString(byteJsonData)));

                byteJsonData = EncryptData(byteJsonData);

                // POST로 데이터 전송.
                request.MethodType = BestHTTP.HTTPMethods.Post;
                request.RawData = byteJsonData;
                // The Time header carries the local clock in ticks of 100 nanoseconds.
                request.SetHeader(TIME_KEYSTRING, DateTime.Now.Ticks.ToString());
            }
            else
            {
                GL.Inst.DebugLog(string.Format("ProtocolBase::SendRequest({0})", HeaderIDs.GetHeaderIDString(m_HeaderID)));
                // GET으로 데이터 받음.
                request.MethodType = BestHTTP.HTTPMethods.Get;
            }

            request.OnProgress = OnDownloadProgress;
            request.ConnectTimeout = TimeSpan.FromSeconds(NETWORK_CONNECT_TIMEOUT);
            // Rounded up to whole seconds, so 12.3 becomes 13.
            request.Timeout = TimeSpan.FromSeconds(Mathf.CeilToInt(m_RequestTimeout));
            request.Send();

            // The timer starts only after Send, so time spent waiting for the lock is not counted.
            m_RequestTimer = 0f;
            m_StartRequest = true;
        }

        /// <summary>
        /// Call Delegate when it is downloading.
        /// </summary>
        private void OnDownloadProgress(BestHTTP.HTTPRequest request, long downloaded, long length)
        {
            // Skips unknown lengths and the final call; the zero check also keeps the percentage
            // from dividing by zero.
            if (length == 0 || downloaded == length)
                return;
            // Progress text is shown only once the request has run longer than m_RequestTimeout.
            // For example, 512 of 2048 bytes shows 25.00%.
            if(m_RequestTimer > m_RequestTimeout)
            {
                double percentage = (double)((double)downloaded / (double)length) * 100;
                GL.Inst.SetLoadingPopupText(percentage.ToString("F2") + "%");

                if (GL.Inst.SceneMgr.CurrSceneType == GLEnum.SceneType.LoginScene)
                {
                    var loginScene = GL.Inst.SceneMgr.CurrScene as LoginScene;
                    if(loginScene != null)
                    {
                        loginScene.SetProgressUIMessage(downloaded.ToString());
                    }
                }
            }

            // Extends the timeout while data keeps arriving. Past 80% of the current limit, it
            // adds 20% of the limit or 2 seconds, whichever is larger. Example: with a 30-second
            // limit and 25 seconds elapsed, the limit grows by 6 to 36.
            if (request.Timeout.TotalSeconds * 0.8f < m_RequestTimer)
            {
                float addSecond = Mathf.Max((float)(request.Timeout.TotalSeconds * 0.2f), 2f);
                request.Timeout += TimeSpan.FromSeconds(addSecond);
            }
        }

        private void OnRequestFinished(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
        {
            // The request holding the shared lock clears it before running the callbacks, so a
            // request started from a callback does not wait forever.
            m_StartRequest = false;
            if (m_HoldsLock)
            {
                m_HoldsLock = false;
                m_IsProcessing = false;
                // Clearing this flag means later requests take no lock unless Pause is called
                // again.
                m_IsFirstAction = false;
            }

            // Every error path has already called m_CallBack inside CheckWWWErrorCode. Only a
            // success goes on to parse the body.
            if (CheckWWWErrorCode(request, response))
            {
                ProcessWWWData(response);
            }

            // Removes only this component, not its GameObject, so each instance serves a single
            // request.
            GameObject.Destroy(this);
        }

        protected virtual void ProcessWWWData(BestHTTP.HTTPResponse response)
        {
            byte[] byteJsonData = null;

            // The reply is decrypted, then decompressed. An exception in either step is logged and
            // leaves a null result, which is reported below as code 99.
            try
            {
                byteJsonData = DecryptData(response.Data);
                byteJsonData = DecompressData(byteJsonData);
            }
            catch (Exception e)
            {
                GL.Inst.DebugLogError(e.ToString());
                byteJsonData = null;
            }

            Dictionary<string, object> resDataDict = null;
            if (byteJsonData != null)
            {
                // Bodies of 204,800 bytes or more are logged by size only, without their text.
                if (byteJsonData.Length < 200 * 1024)
                {
                    GL.Inst.DebugLog(string.Format("ProtocolBase::ProcessResponse({0}, [{1}] ->[{2}]bytes): {3}", HeaderIDs.GetHeaderIDString(m_HeaderID), response.Data.Length, byteJsonData.Length, System.Text.Encoding.UTF8.GetString(byteJsonData)));
                }
                else
                {
                    GL.Inst.DebugLog(string.Format("ProtocolBase::ProcessResponse({0}, [{1}] ->[{2}]bytes)", HeaderIDs.GetHeaderIDString(m_HeaderID), response.Data.Length, byteJsonData.Length));
                }

                resDataDict = JsonUtil.ByteArrayToJsonObject(byteJsonData);
            }

            // A reply that failed to decrypt, decompress or parse reaches the caller as server
            // error 99.
            if (resDataDict == null)
            {
                CommonCBData cbData = new CommonCBData();
                cbData.ResCode = 99;
                cbData.ResMessage = "The response data is null.";
                ProcessServerError(cbData);   // CallBack 함수 호출.
                return;
            }

            // ResCode validat check.
            if (!CheckResponseCode(resDataDict))
            {
                // CheckResponseCode has already sent the error through ProcessServerError to
                // m_CallBack.
                return;
            }

            // Chid Class 에서 넘어온 CallBack 호출.
            ProcessResponse(resDataDict);   // CallBack 함수 호출.
        }

        /// <summary>
        /// Turns transport failures into localized messages before calling m_CallBack. Network and
        /// timeout errors become code 99 and service unavailable becomes 1. Server internal errors
        /// keep their own code, and unlisted codes keep their raw message.
        /// </summary>
        private void ProcessWWWError(CommonCBData cbData)
        {
            GL.Inst.DebugLogWarning("ProtocolBase::ProcessWWWError(): " + cbData.ResMessage);

            // CBData에 Message 가 없거나, Error 쪽에서 필요한 경우 메세지 추가.
            switch ((WWWErrorCode)cbData.ResCode)
            {
                case WWWErrorCode.NetworkError:	// 망 실패.
                    // The localized text is a format string that gets the raw transport message
                    // inserted.
                    cbData.ResMessage = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorNetwork), cbData.ResMessage);
                    cbData.ResCode = 99;	// 서버 내부에서 발생하는 에러 - 99
                    break;

                case WWWErrorCode.Timeout:	// Timeout.
                    cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorTimeout);
                    cbData.ResCode = 99;	// 서버 내부에서 발생하는 에러 - 99
                    break;

                case WWWErrorCode.ServiceUnavaliable:
                    cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorService);
                    cbData.ResCode = 1;     // 세션 에러 - 1
                    break;

                case WWWErrorCode.ServerInternal:   // 서버 내부 오류.
                    cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorServer);
                    // ResCode = 99
                    break;

                default:
                    break;
            }

            m_CallBack(cbData);
        }

        /// <summary>
        /// ProcessServerError() 에서 실패인 경우 호출되는 함수.
        /// 각각의 Class들에서 override 해서 개별 처리 해 주어야 한다.
        /// </summary>
        protected virtual void ProcessServerError(CommonCBData cbData)
        {
            GL.Inst.DebugLogWarning("ProtocolBase::ProcessServerError(): " + cbData.ResMessage);

            // Matches the code the server sent in ResCode, or the 99 set for an unreadable reply.
            // Unmatched codes keep the server's own message.
            switch (cbData.ResCode)
            {
                case 1:
                    cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorSession);
                    break;

                case (int)ServerAPIResCode.ClientVersionDifferent:
                    cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorClientVersion);
                    break;

                case (int)ServerAPIResCode.CodeDataVersionDifferent:
                    cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorCodeDataVersion);
                    break;

                case 10: // Banned User	사용자 게시정지 처분
                    if (cbData.State == GLEnum.CommonState.BannedUserTemporary)
                    {
                        DateTime startDateTime = cbData.StartTime;
                        // The ban ends DurationTime seconds after it starts. For example, a start
                        // of 10:00:00 with 3600 gives an end of 11:00:00.
                        DateTime endDateTime = startDateTime.AddSeconds(cbData.DurationTime);

                        string dataFormat = "yyyy-MM-dd HH:mm:ss";

                        string messageFormat = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorBannedUser_Temporary);
                        cbData.ResMessage = string.Format(messageFormat, startDateTime.ToString(dataFormat), endDateTime.ToString(dataFormat));
                    }
                    else // CommonState.BannedUserPermanent
                    {
                        cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorBannedUser_Permanent);
                    }
                    break;

                case 4:
                    switch (cbData.State)
                    {
                        case GLEnum.CommonState.Maintenance:
                            break;
                        case GLEnum.CommonState.Earthquake:
                            break;
                        default:
                            break;
                    }
                    break;

                case 99:
                case 101:
                    cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorServer);
                    break;

                case 100:
                    {
                        // For code 100, the server message holds a date string. It is parsed and
                        // shown in short form inside the localized text.
                        cbData.ResMessage = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.NTMSG_ErrorNotReadyFunction, GL.Inst.TimeMgr.DateTimeShortString(GL.Inst.TimeMgr.ParseExact(cbData.ResMessage)));
                    }
                    break;
            }

            m_CallBack(cbData);
        }

        /// <summary>
        /// 에러 코드를 확인. 에러 없이 통신 완료 한 경우 true 리턴.
        /// </summary>
        protected virtual bool CheckResponseCode(Dictionary<string, object> resDataDict)
        {
            // 정상 통신인 경우.
            CommonCBData cbData = new CommonCBData();

            // Only code 0 counts as success. Any other code is reported through ProcessServerError
            // and false is returned.
            cbData.ResCode = JsonUtil.GetIntValue(resDataDict, RESCODE_KEYSTRING);
            if (cbData.ResCode == 0)
                return true;

            // 데이타를 통해 각 에러에 정의된 메세지가 제대로 되어있다고 가정.
            cbData.ResMessage = JsonUtil.GetStringValue(resDataDict, RESMSG_KEYSTRING);

            // Some codes carry extra fields that the error handling needs: the newest client
            // version and market URL, or a state with its start time and duration in seconds.
            switch (cbData.ResCode)
            {
                case (int)ServerAPIResCode.ClientVersionDifferent:	// 클라이언트 버전 다름.
                    cbData.ClientVersion = JsonUtil.GetStringValue(resDataDict, CLIENTVERSION_KEYSTRING);	// 최신버전의 클라이언트 버전.
                    cbData.MarketURL = JsonUtil.GetStringValue(resDataDict, CLIENTMARKETURL_KEYSTRING);		// 시장마다 URL이 서로 다론기도 하여 서버로 URL를 받음.
                    break;	

                case (int)ServerAPIResCode.Maintenance:
                    cbData.State = (GLEnum.CommonState)JsonUtil.GetIntValue(resDataDict, STATE_KEYSTRING);
                    cbData.StartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(resDataDict, STATE_STARTTIME_KEYSTRING));
                    cbData.DurationTime = JsonUtil.GetLongValue(resDataDict, STATE_DURATION_KEYSTRING);
                    break;

                case (int)ServerAPIResCode.BannedUser:
                    cbData.State = (GLEnum.CommonState)JsonUtil.GetIntValue(resDataDict, STATE_KEYSTRING);
                    cbData.StartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(resDataDict, STATE_STARTTIME_KEYSTRING));
                    cbData.DurationTime = JsonUtil.GetLongValue(resDataDict, STATE_DURATION_KEYSTRING);
                    break;
            }

            ProcessServerError(cbData);
            return false;
        }

        // Http Request Check. Bool 값으로 Error Check.
        private bool CheckWWWErrorCode(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
        {
            // Starts as a network error with an empty message, which unhandled request states
            // keep.
            CommonCBData cbData = new CommonCBData();
            cbData.ResCode = (int)WWWErrorCode.NetworkError;
            cbData.ResMessage = string.Empty;

            switch(request.State)
            {
                case BestHTTP.HTTPRequestStates.Finished:
                    switch (response.StatusCode)
                    {
                        // Only 200 and 304 count as success. Every other status, including other
                        // 2xx codes, is reported as an error.
                        case 200: // OK
                        case 304: // Not Modified	- URL로 가져온 정보가 변경되지 

                            cbData.ResCode = (int)ServerAPIResCode.OK;
                            return true;
                        case 404: // Not Found
                        case 405: // Method Not Allowed	- 허용되지 않은 요청.
                        case 500: // Internal Server Error
                            cbData.ResCode = (int)WWWErrorCode.ServerInternal;
                            break;
                        case 503: // Service Unavailable: 점검 상태.
                            cbData.ResCode = (int)WWWErrorCode.ServiceUnavaliable;
                            break;

                        // 지원하지 않는 reponse code
                        default:
                            break;
                    }
                    cbData.ResMessage = response.Message;
                    break;

                case BestHTTP.HTTPRequestStates.Error:
                    // The full exception and stack trace go to the log, but only the exception
                    // message goes to the callback.
                    GL.Inst.DebugLogWarning("Request Finished with Error! " + (request.Exception != null ? request.Exception.Message + "\n" + request.Exception.StackTrace : "No Exception"));
                    cbData.ResCode = (int)WWWErrorCode.NetworkError;
                    cbData.ResMessage = request.Exception != null ? request.Exception.Message : "Request Finished with Error!";
                    break;
                case BestHTTP.HTTPRequestStates.Aborted:
                    GL.Inst.DebugLogWarning("Request Aborted!");
                    cbData.ResCode = (int)WWWErrorCode.NetworkError;
                    cbData.ResMessage = "Request Aborted!";
                    break;
                case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                    GL.Inst.DebugLogWarning("Connection Timed Out!");
                    cbData.ResCode = (int)WWWErrorCode.Timeout;
                    cbData.ResMessage = "Connection Timed Out!";
                    break;
                case BestHTTP.HTTPRequestStates.TimedOut:
                    GL.Inst.DebugLogWarning("Processing the request Timed Out!");
                    cbData.ResCode = (int)WWWErrorCode.Timeout;
                    cbData.ResMessage = "Processing the request Timed Out!";
                    break;

                // Unknown.
                default:
                    break;
            }
            // Only transport failures are sent to analytics; HTTP error statuses are not.
            if (request.State != BestHTTP.HTTPRequestStates.Finished)
            {
                var message = cbData.ResMessage;
                // The message is cut to 500 characters for the analytics event.
                if (message.Length > 500)
                    message = message.Substring(0, 500);
                Firebase.Analytics.FirebaseAnalytics.LogEvent("network", new Firebase.Analytics.Parameter("Url", m_URL)
                    , new Firebase.Analytics.Parameter(STATE_KEYSTRING, request.State.ToString())
                    , new Firebase.Analytics.Parameter(RESMSG_KEYSTRING, message)
                    , new Firebase.Analytics.Parameter("RequestTime", m_RequestTimer));
            }

            // ProcessWWWError() 으로 분기.
            ProcessWWWError(cbData);

            // Reached only on failure, after ProcessWWWError has run the callback.
            return false;
        }

        #endregion Network

        #region Encrypt & Decrypt

        /// <summary>
        /// Encryption is delegated to m_NetworkMgr, and subclasses may override it. On send, the
        /// JSON is encrypted but not compressed.
        /// </summary>
        protected virtual byte[] EncryptData(byte[] plainData)
        {
            return m_NetworkMgr.EncryptData(plainData);
        }

        protected virtual byte[] DecryptData(byte[] encryptedData)
        {
            return m_NetworkMgr.DecryptData(encryptedData);
        }

        #endregion Encrypt & Decrypt

        #region Compress

        protected virtual byte[] CompressData(byte[] plainData)
        {
            return m_NetworkMgr.CompressData(plainData);
        }

        /// <summary>
        /// The receive path calls this right after DecryptData, so the reply is expected in that
        /// order.
        /// </summary>
        protected virtual byte[] DecompressData(byte[] compressedData)
        {
            return m_NetworkMgr.DecompressData(compressedData);
        }

        #endregion Compress
    }
}
