/*
 * Reads comma-separated sensor lines from a serial port shared through static fields. A background
 * thread blocks on ReadLine and stores the newest line in SerialVal. On the main thread, Update
 * parses that line into five static float values when it holds exactly five commas. Awake opens
 * the port only when COMSetflag is set.
 */
using System;
using System.IO.Ports;
using System.Threading;
using UnityEngine;


public class SerialManage : MonoBehaviour
{

    public static string SerialVal;        //受信データ格納用
    public SerialPort[] serial = new SerialPort[255];

    public static SerialPort Decport;
    public static string comPortStr = string.Empty;

    private string[] ArraySerialStr = new string[5];

    public static float inVal;
    public static float inMeanVal;
    public static float inDiffVal;
    public static float inThreshold;
    public static float inSwitchState;
    public static float inDiffRate;
    int portnum;

    private Thread thread;                 //受信用
    private bool isRunning;                //ThreadLOOPステータス

    private GameObject sample;
    private Color def_color;

    int i;

    public static bool COMSetflag;

    private UnityEngine.Object sync = new UnityEngine.Object();

    /// <summary>
    /// Counts c by removing every occurrence and comparing lengths. For example, "1,2,3,4,5," is 10
    /// long and 5 after removal, giving 5.
    /// </summary>
    public static int CountChar(string s , char c)
    {
        return s.Length - s.Replace(c.ToString(), string.Empty).Length;
    }

    private void Awake()
    {
        i = 0;
        if(COMSetflag)
        {
            SerialOpen();
        }

    }

    private void Start()
    {
    }

    void Update()
    {
        if (isRunning)
        {
            try
            {
                // A malformed line throws in ArrayStrage and ends in the empty catch below. None
                // of the five values change, because they are assigned only after all five fields
                // parse.
                if(SerialVal != null && CountChar(SerialVal , ',') == 5)
                {
                    ArrayStrage();
                    if (i >= 100)
                    {
                        i = 0;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }


    }


    //シリアルポート接続
    private void SerialOpen()
    {
        try
        {
            // The port the settings chose, with the port's default settings.
            if (Decport == null)
                Decport = new SerialPort(comPortStr);
            Thread.Sleep(10);  //USBのチャタリングの為
            isRunning = true;
            // Every scene's SerialManage shares the port; only the one that opens it starts the
            // receive thread, so a scene load adds no second reader.
            if (!Decport.IsOpen)
            {
                Decport.Open();
                thread = new Thread(ThreadWork) { IsBackground = true };
                thread.Start();
            }
        }
        catch (Exception e)
        {
        }
    }

    //シリアルポート切断
    private void SerialClose()
    {
        try
        {
            if (Decport.IsOpen)
            {
                Decport.Close();
                Decport.Dispose();
            }
        }
        catch (Exception e)
        {
        }
    }

    //ループで受信
    private void ThreadWork()
    {
        // Exceptions from a read are swallowed, and the loop tries again while the port stays open
        // and isRunning is true.
        while (isRunning && Decport != null && Decport.IsOpen)
        {
            try
            {
                SerialCOM();
            }
            catch (Exception e)
            {
            }
        }
    }

    //データ受信
    private void SerialCOM()
    {

        // ReadLine blocks until a full line arrives. Discarding the input buffer afterwards drops
        // any backlog, so SerialVal follows the latest line rather than queued older ones.
        SerialVal = Decport.ReadLine();
        Decport.DiscardInBuffer();
    }

    //終了時処理
    public void OnApplicationQuit()
    {

    }

    //書き込み  
    public static void Write(string message)
    {
        try
        {
            // Sends the text as given, with no line ending added. A null or closed port only
            // reaches the empty catch.
            Decport.Write(message);
        }
        catch (Exception e)
        {
        }
    }

    private void ArrayStrage()
    {
        float[] _result = new float[5];
        try
        {
            string _serialVal = SerialVal;
            int _indexOfComma;

            // Takes the text before each of the first five commas, so "10,20,30,40,1," gives 10,
            // 20, 30, 40 and 1. Anything after the fifth comma is ignored.
            for (int i = 0; i < _result.Length; i++)
            {
                _indexOfComma = _serialVal.IndexOf(',');
                // Convert.ToInt32 accepts integer text only, so a decimal field raises
                // FormatException.
                _result[i] = Convert.ToInt32(_serialVal.Substring(0, _indexOfComma));
                _serialVal = _serialVal.Substring(_indexOfComma + 1);

            }
            inVal = _result[0];
            inMeanVal = _result[1];
            inDiffVal = _result[2];
            inThreshold = _result[3];
            inSwitchState = _result[4];
        }
        catch (Exception e)
        {
            throw;
        }

    }
}
