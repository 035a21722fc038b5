using System;
using System.Web;

//the application class that Global.asax names: counts the visitors, one a session
public class Global : HttpApplication
{
    protected void Application_Start(object sender, EventArgs e)
    {
        Application["NoOfVisitors"] = 0;
    }

    protected void Session_Start(object sender, EventArgs e)
    {
        Application.Lock();
        Application["NoOfVisitors"] = (int)Application["NoOfVisitors"] + 1;
        Application.UnLock();
    }
}

namespace ASP
{
    public class global_asax : Global
    {
    }
}
