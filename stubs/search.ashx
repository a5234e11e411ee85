<%@ WebHandler Language="C#" Class="SearchHandler" %>
// Stands in for Twitter's old search server: GET ?phrase=P&since_id=N answers an Atom feed of the tweets in tweets.txt that hold P and are newer than N.
using System;
using System.IO;
using System.Security;
using System.Web;

public class SearchHandler : IHttpHandler
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        string phrase = context.Request.QueryString["phrase"] ?? "";
        long sinceId = long.Parse(context.Request.QueryString["since_id"] ?? "0");
        context.Response.ContentType = "application/atom+xml";
        context.Response.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<feed xmlns=\"http://www.w3.org/2005/Atom\">\n");
        foreach (string line in File.ReadAllLines(context.Server.MapPath("tweets.txt")))
        {
            string[] tweet = line.Split('\t');
            if (long.Parse(tweet[0]) > sinceId && tweet[2].IndexOf(phrase, StringComparison.OrdinalIgnoreCase) >= 0)
                context.Response.Write(string.Format("<entry><id>{0}</id><title>{2}</title><author><name>{1}</name></author></entry>\n", Array.ConvertAll(tweet, SecurityElement.Escape)));
        }
        context.Response.Write("</feed>\n");
    }
}
