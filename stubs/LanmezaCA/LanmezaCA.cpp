// Stands in for LanmezaCA, the product's native analytics library, which can't be had here: each
// exported function appends one line, the event's name and its arguments separated by tabs, to
// LanmezaCA_events.log in the temp folder.
#include <cstdio>
#include <cstdlib>
#include <string>

#ifdef _WIN32
#define LANMEZACA_API extern "C" __declspec(dllexport)
#else
#define LANMEZACA_API extern "C" __attribute__((visibility("default")))
#endif

static void AppendEvent(const std::string& line)
{
#ifdef _WIN32
    const char* temp = std::getenv("TEMP");
#else
    const char* temp = std::getenv("TMPDIR");
#endif
    std::string path = std::string(temp && *temp ? temp : "/tmp") + "/LanmezaCA_events.log";
    if (FILE* file = std::fopen(path.c_str(), "a"))
    {
        std::fprintf(file, "%s\n", line.c_str());
        std::fclose(file);
    }
}

LANMEZACA_API void TrackInstallationStarts()
{
    AppendEvent("InstallationStarts");
}

LANMEZACA_API void TrackInstallationEnds(const char* status, const char* reason)
{
    AppendEvent(std::string("InstallationEnds\t") + status + "\t" + reason);
}

LANMEZACA_API void TrackActOnInstallerScreen(const char* action)
{
    AppendEvent(std::string("ActOnInstallerScreen\t") + action);
}
