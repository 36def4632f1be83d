/*
 * Central registry that hands out loggers by type or by category name, falling back to a shared
 * do-nothing logger when no manager is installed or nothing is found. A derived class installs
 * itself through the protected Instance setter and supplies real loggers by overriding Found.
 * Results are cached per category name and per full type name in one dictionary guarded by a lock.
 * Disposing clears the installed instance and the cache, after which Get returns the do-nothing
 * logger.
 */
using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    [Serializable]
    public abstract class LoggerManager : IDisposable
    {
        #region Private members

        /// <summary>
        /// Static, so the last manager assigned through Instance serves every Get call.
        /// </summary>
        private static LoggerManager _instance;
        private static readonly ILogger _nullLoggerInstance = new NullLogger();

        private Dictionary<string, ILogger> _cacheCategory = new Dictionary<string, ILogger>();
        private Object _locker = new Object();

        #endregion

        #region Static Properties

        public static LoggerManager Instance
        {
            get { return _instance; }
            protected set { _instance = value; }
        }

        public static ILogger NullLoggerInstance { get { return _nullLoggerInstance; } }

        #endregion

        #region Get ILogger

        /// <summary>
        /// The cache methods in this class never return null, so the direct Found call here only
        /// matters for overrides that can return null.
        /// </summary>
        public static ILogger Get<T>()
        {
            ILogger logger = null;
            Type loggerType = typeof(T);

            if (_instance != null)
            {
                logger = _instance.GetLoggerFromCacheOrCreateItAndAddIt(loggerType);
                if (logger == null)
                    logger = _instance.Found(loggerType);
            }

            return logger ?? _nullLoggerInstance;
        }

        /// <summary>
        /// Default lookups find nothing; derived managers override these to create real loggers.
        /// </summary>
        protected virtual ILogger Found(Type parentType) { return _nullLoggerInstance; }

        protected virtual ILogger Found(string category) { return _nullLoggerInstance; }


        public static ILogger Get(string categoryLogger)
        {
            ILogger logger = null;

            if (_instance != null)
            {
                logger = _instance.GetLoggerFromCacheOrCreateItAndAddIt(categoryLogger);
                if (logger == null)
                    logger = _instance.Found(categoryLogger);
            }

            return logger ?? _nullLoggerInstance;
        }

        #endregion

        #region Cache

        /// <summary>
        /// Whatever Found returns, the do-nothing logger included, is cached under the category, so
        /// in this class Found runs at most once per category.
        /// </summary>
        protected virtual ILogger GetLoggerFromCacheOrCreateItAndAddIt(string category)
        {
            ILogger logger;

            // A read first, then a second check, both under the lock that Add takes, so two threads
            // do not both call Found and Add for the same key.
            lock (_locker)
            {
                if (_cacheCategory != null && _cacheCategory.ContainsKey(category))
                    return _cacheCategory[category];
            }

            logger = _nullLoggerInstance;

            lock (_locker)
            {
                if (_cacheCategory != null && !_cacheCategory.ContainsKey(category))
                {
                    logger = Found(category) ?? _nullLoggerInstance;
                    _cacheCategory.Add(category, logger);
                }
                else
                    logger = _cacheCategory[category];
            }

            return logger;
        }

        /// <summary>
        /// A class with no LoggerCategoryAttribute uses its full type name as category, one with a
        /// single category uses that, and one with several distinct categories gets a
        /// MultiplesCategoriesLogger over each category's logger, cached under the full type name.
        /// </summary>
        protected virtual ILogger GetLoggerFromCacheOrCreateItAndAddIt(Type classType)
        {
            if (classType == null)
                throw new ArgumentNullException("classType");

            var classCompleteType = classType.FullName;

            lock (_locker)
            {
                if (_cacheCategory != null && _cacheCategory.ContainsKey(classCompleteType))
                    return _cacheCategory[classCompleteType];
            }

            var lstCategory = new List<string>();
            // Passing true also collects attributes from base classes; repeated category names are
            // kept once by the check below.
            var categories = classType.GetCustomAttributes(typeof(LoggerCategoryAttribute), true);
            if (categories == null || categories.Length == 0)
                lstCategory.Add(classCompleteType);
            else
                foreach (LoggerCategoryAttribute logCategory in categories)
                {
                    if ((logCategory != null) && !lstCategory.Contains(logCategory.Category))
                        lstCategory.Add(logCategory.Category);
                }

            var logger = _nullLoggerInstance;
            lock (_locker)
            {
                if (_cacheCategory != null && !_cacheCategory.ContainsKey(classCompleteType))
                {
                    // Example: a class tagged "Io" and "Comm" gets a logger named by its short
                    // class name that writes to both the "Io" and "Comm" loggers.
                    if (lstCategory.Count > 1)
                    {
                        var baseLogger = new Dictionary<string, ILogger>();
                        foreach (var cat in lstCategory)
                        {
                            // This call takes the same lock again on the same thread, which the C#
                            // lock statement allows.
                            var subLogger = GetLoggerFromCacheOrCreateItAndAddIt(cat);
                            baseLogger.Add(cat, subLogger);
                        }

                        logger = new MultiplesCategoriesLogger(classType.Name, baseLogger);
                        _cacheCategory.Add(classCompleteType, logger);
                    }
                    else
                    {
                        // The result is cached under the category, not the type name, so unless
                        // the category is the type's full name each later call for this type
                        // repeats the attribute lookup and then hits the category cache.
                        logger = GetLoggerFromCacheOrCreateItAndAddIt(lstCategory[0]);
                        if (logger == null)
                            logger = Found(lstCategory[0]) ?? _nullLoggerInstance;
                    }
                }
                else
                    logger = _cacheCategory[classCompleteType];
            }

            return logger;
        }
        #endregion

        #region NullLogger
        /// <summary>
        /// Every level reports disabled and every call is ignored; one static instance serves all
        /// callers.
        /// </summary>
        private class NullLogger : ILogger
        {
            private const string BaseName = "NullLogger";

            public string Name
            {
                get { return BaseName; }
            }

            public bool IsDebugEnabled { get { return false; } }
            public bool IsInfoEnabled { get { return false; } }
            public bool IsWarnEnabled { get { return false; } }
            public bool IsErrorEnabled { get { return false; } }

            public void LogDebug(string message = null, params object[] args)
            {
            }

            public void LogInfo(string message = null, params object[] args)
            {
            }

            public void LogWarn(string message = null, params object[] args)
            {
            }

            public void LogError(string message = null, params object[] args)
            {
            }
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the static instance makes the static Get methods return the do-nothing
                // logger from then on.
                Instance = null;

                _cacheCategory = null;
                _locker = null;
            }
        }

    }
}
