/*
 * Text-to-speech playback pipeline: callers queue text, one background task turns each item into a
 * WAV file through the native generate_to_wav export, and a second task plays the files in order
 * and deletes them. GetInstance creates the singleton and starts both tasks on its first call, so
 * queued items are processed only once GetInstance has run. Two static queues link the stages:
 * _wavParameQueue holds unmanaged ANSI string pointers for generation, and _listQueue holds
 * content and path strings for playback, with enqueue and dequeue done under the shared lock _obj.
 * Each task loops forever, sleeping one second when its queue is empty and logging any exception
 * before carrying on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BasicModule
{
    public class PlayerManager
    {
        /// <summary>
        /// Native export taking ANSI text, an output path and a session parameter string; a return
        /// of 0 is success, and only then is the file queued for playback.
        /// </summary>
        [DllImport(@"GenerateDLL.dll",
            CallingConvention = CallingConvention.Cdecl, EntryPoint = "generate_to_wav")]
        public static extern int generate_to_wav(IntPtr src_text, IntPtr des_path, IntPtr session_begin_params);

        public static PlayerManager GetInstance()
        {
            if (_playerManager == null)
            {


                _playerManager = new PlayerManager();

                // Both tasks run for the life of the process, since their loops have no exit.
                _generateWavTask = new Task(GenerateThreadStart);
                _generateWavTask.Start();

                _wavTask = new Task(PlayThreadStart);
                _wavTask.Start();
            }
            return _playerManager;
        }

        private static Task _wavTask;
        private static Task _generateWavTask;


        private static PlayerManager _playerManager;

        private static object _obj = new object();
        /// <summary>
        /// Generated files awaiting playback, each a dictionary with "content" and "path" strings.
        /// </summary>
        static Queue<Dictionary<string, object>> _listQueue = new Queue<Dictionary<string, object>>();
        /// <summary>
        /// Generation requests, each a dictionary of three IntPtr entries built by AddPlayQueue.
        /// </summary>
        static Queue<Dictionary<string, object>> _wavParameQueue = new Queue<Dictionary<string, object>>();



        static void GenerateThreadStart()
        {
            while (true)
            {
                if (_wavParameQueue.Count > 0)
                {
                    try
                    {


                        ScanGenerateWavQueue();
                    }
                    catch (Exception er)
                    {
                        Tool.ToolManager.WriteLog(er.Message);
                    }
                }
                else
                {

                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        static void PlayThreadStart()
        {
            while (true)
            {


                if (_listQueue.Count > 0)
                {
                    try
                    {


                        ScanWavQueue();
                    }
                    catch (Exception er)
                    {
                        Tool.ToolManager.WriteLog(er.Message);
                    }
                }
                else
                {

                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// 扫描Wav队列
        /// </summary>
        static void ScanWavQueue()
        {

            // Count is read outside the lock; ScanWavQueue is the only code that dequeues from
            // _listQueue, so the dequeue that follows finds an item.
            while (_listQueue.Count > 0)
            {
                Dictionary<string, object> parameDic;
                lock (_obj)
                {
                    parameDic = _listQueue.Dequeue();
                }
                string content = parameDic["content"].ToString();
                string path = parameDic["path"].ToString();

                // A path that is missing or does not end in .wav or .WAV is dropped from the queue
                // without playing.
                if (System.IO.File.Exists(path))
                {
                    if (path.EndsWith(".wav") || path.EndsWith(".WAV"))
                    {
                        // PlaySync blocks this task until the clip ends, so clips play one at a
                        // time; the file is deleted afterwards and a 1.5 second pause separates
                        // clips.
                        System.Media.SoundPlayer player = new System.Media.SoundPlayer(path);
                        //播放
                        player.PlaySync();
                        //删除
                        System.IO.File.Delete(path);
                        System.Threading.Thread.Sleep(1500);
                    }
                }
            }
        }

        public void AddPlayQueue(string content)
        {
            // The file name is the current timestamp plus a unique suffix, so each call gets its
            // own path even within the same timestamp unit.
            string path = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now).ToString() + "_" + Guid.NewGuid().ToString("N") + ".wav";
            AddPlayQueue(content, path, PlayerEnum.PlayerEnumXiaoyan);
        }

        public void AddPlayQueue(string content, string path, PlayerEnum player = PlayerEnum.PlayerEnumXiaoyan)
        {
            // Any value other than PlayerEnumXiaofeng selects the xiaoyan voice.
            string voiceName = "xiaoyan";
            if (player == PlayerEnum.PlayerEnumXiaofeng)
            {
                voiceName = "xiaofeng";
            }

            // The strings are copied into unmanaged memory here, and the pointers, not the
            // strings, travel through the queue to ScanGenerateWavQueue.
            IntPtr src_text = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(content);
            IntPtr des_path = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(path);
            // Session parameters select the local engine, GB2312 text, 16000 Hz output and a voice
            // resource under the application's msc\res\tts folder named after the voice, for
            // example xiaofeng.jet.
            IntPtr session_begin_params = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("engine_type = local, voice_name = " + voiceName + ", text_encoding = GB2312, tts_res_path = fo|" + System.Windows.Forms.Application.StartupPath + "\\msc\\res\\tts\\" + voiceName + ".jet;fo|res\\tts\\common.jet, sample_rate = 16000, speed = 25, volume = 50, pitch = 50, rdn = 2");
            Dictionary<string, object> parameDic = new Dictionary<string, object>();
            parameDic["src_text"] = src_text;
            parameDic["des_path"] = des_path;
            parameDic["session_begin_params"] = session_begin_params;
            lock (_obj)
            {
                _wavParameQueue.Enqueue(parameDic);
            }
        }

        private static void ScanGenerateWavQueue()
        {
            while (_wavParameQueue.Count > 0)
            {
                Dictionary<string, object> parameDic;
                lock (_obj)
                {
                    parameDic = _wavParameQueue.Dequeue();
                }
                IntPtr src_text = (IntPtr)parameDic["src_text"];
                IntPtr des_path = (IntPtr)parameDic["des_path"];
                IntPtr session_begin_params = (IntPtr)parameDic["session_begin_params"];

                // Path and text are read back from the pointers so they can be checked here and
                // passed to the playback queue as plain strings.
                string path = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(des_path);
                string content = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(src_text);

                // An existing WAV at the target path is stopped and deleted before the native call
                // writes the new one.
                if (System.IO.File.Exists(path))
                {
                    if (path.EndsWith(".wav") || path.EndsWith(".WAV"))
                    {
                        System.Media.SoundPlayer player = new System.Media.SoundPlayer(path);
                        //停止
                        player.Stop();

                        //删除
                        System.IO.File.Delete(path);
                    }
                }
                // A nonzero return is logged with its code and the item is not played.
                int ret = generate_to_wav(src_text, des_path, session_begin_params);
                if (ret == 0)
                {
                    lock (_obj)
                    {


                        Dictionary<string, object> parames = new Dictionary<string, object>();
                        parames["content"] = content;
                        parames["path"] = path;

                        _listQueue.Enqueue(parames);
                    }
                }
                else
                {
                    string erroMg = "generate to wav is fail, error code is " + ret;
                    Tool.ToolManager.WriteLog(erroMg);
                }
            }
        }

        public enum PlayerEnum
        {
            //讯飞小燕
            PlayerEnumXiaoyan = 0,
            //讯飞小峰
            PlayerEnumXiaofeng = 1,
        }
    }
}
