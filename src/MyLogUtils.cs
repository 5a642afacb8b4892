/*
 * Logs each method name passed to log_stack at most once per window and permanently silences names
 * that keep arriving. A persistent GameObject, created on first use, hosts the singleton so it can
 * schedule removals with Invoke. Each newly logged name is appended to method_list and schedules
 * one remove_method call four seconds later. That call drops the oldest entry and its call count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MyLogUtils : MonoBehaviour
{
    private static bool need_log;
    private static List<string> method_list;  // 记录最近调用函数
    public static MyLogUtils mInstance;
    private static Dictionary<string, int> method_call_count_dict;  // 检测死循环
    private static List<string> method_blacklist;  // 检测死循环

    static MyLogUtils()
    {
        need_log = true;
        method_call_count_dict = new Dictionary<string, int>();

        method_list = new List<string>();
        method_blacklist = new List<string>(); 
    }

    /// <summary>
    /// Removes the oldest entry no matter which name scheduled this call, and drops its count so
    /// its tally starts again.
    /// </summary>
    void remove_method()
    {
        if (method_list.Count > 0)
        {
            if (method_call_count_dict.ContainsKey(method_list[0]))
            {
                method_call_count_dict.Remove(method_list[0]);
            }
            method_list.RemoveAt(0);
        }
    }

    public void invoke_method(string method_name)
    {
        Invoke(method_name, 4);
    }

    public static void log_stack(string method_name)
    {
        if (!need_log)
        {
            return;
        }

        if (method_blacklist.Contains(method_name))
        {
            return;
        }

        if (method_call_count_dict.ContainsKey(method_name))
        {
            method_call_count_dict[method_name] += 1;
            // Example: a name logged once and then seen twice more before its entry expires
            // reaches 3 and is blacklisted for the rest of the session.
            if (method_call_count_dict[method_name] > 2)
            {
                method_blacklist.Add(method_name);
                method_call_count_dict.Remove(method_name);
            }
        }
        else
        {
            method_call_count_dict[method_name] = 1;
        }

        // The host object survives scene loads, so pending Invoke timers are not lost on a scene
        // change.
        if (mInstance == null)
        {
            var ei = new GameObject("MyLogUtils");
            mInstance = ei.AddComponent<MyLogUtils>();
            DontDestroyOnLoad(ei);
        }

        // A repeat inside the window is counted above but neither logged nor given a second
        // removal timer.
        if (method_list.Contains(method_name))
        {
            return;
        }

        method_list.Add(method_name);
        mInstance.invoke_method("remove_method");
        Debug.LogError("调用了... " + method_name);
    }
}
