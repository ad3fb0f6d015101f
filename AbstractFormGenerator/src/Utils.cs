using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using System;
using System.IO;

public class Utils
{
    public Utils()
    {
    }

    /// <summary>
    /// If USERPROFILE is unset, null concatenates as empty, so the path becomes "\.absgen" on the
    /// current drive.
    /// </summary>
    static String sProgramDir =  Environment.GetEnvironmentVariable("userprofile") + "\\.absgen";
    static String sLogName = "\\log.txt";
    /// <summary>
    /// Shared by every caller. It is created once and then returned again on each later CreateLog
    /// call, until CloseLog releases it.
    /// </summary>
    static FileAppender appender = null;

    public static void CreateProgramDir()
    {
        // Does nothing if the directory already exists.
        Directory.CreateDirectory(sProgramDir);
    }

    /// <summary>
    /// This will create a FileAppender and return it
    /// </summary>
    public static log4net.Appender.IAppender CreateLog()
    {
        PatternLayout patternLayout = null;

        // Only do the rest if the logger has not been cofigured yet.
        if (appender == null)
        {
            // Create File appender.
            appender = new FileAppender();
            appender.Name = "appender";
            appender.File = sProgramDir + sLogName;
            appender.AppendToFile = true;

            patternLayout = new PatternLayout();
            // Date, thread, level padded to 5, logger name, NDC context, message, newline.
            patternLayout.ConversionPattern = "%d [%t] %-5p %c [%x] - %m%n";
            // log4net applies layout and appender settings only after ActivateOptions, so each is
            // activated once all its properties are set.
            patternLayout.ActivateOptions();

            appender.Layout = patternLayout;
            appender.ActivateOptions();

        }

        // Return the logger.
        return appender;
    }

    /// <summary>
    /// This will return the path to the log file
    /// </summary>
    public static String GetLogFileName()
    {
        // Return the path to the log file. Process.Start gets no backslash mapping, so the
        // separators are made the platform's own.
        return (sProgramDir + sLogName).Replace('\\', Path.DirectorySeparatorChar);
    }

    /// <summary>
    /// This will close and release the open logger
    /// </summary>
    public static void CloseLog()
    {
        // Close the logger. Both the Close button and FormClosed call this, so a second call
        // finds nothing to close.
        if (appender != null) appender.Close();
        appender = null;
    }
}
