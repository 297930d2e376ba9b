/*
 * Holds the application version as a compile-time string constant.
 */
using System;

namespace Notifier
{
    class ApplicationVersion
    {
        public const string Version = "0.2.5";
    }
}
