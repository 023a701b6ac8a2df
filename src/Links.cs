namespace ScreenShooter
{
   /// <summary>
   /// Codes that the history links copy to the clipboard.
   /// </summary>
   public static class Links
   {
      public static string HtmlImage(string image)
      {
         return "<img src=\"" + image + "\" />";
      }

      public static string BbImage(string image)
      {
         return "[img]" + image + "[/img]";
      }

      /// <summary>
      /// The thumbnail links to the full image; the page address follows as a link of its own.
      /// </summary>
      public static string HtmlPreview(string image, string page, string thumb)
      {
         return "<a href=\"" + image + "\"><img src=\"" + thumb + "\" /></a> <a href=\"" + page + "\">" + page + "</a>";
      }

      public static string BbPreview(string image, string page, string thumb)
      {
         return "[url=" + image + "][img]" + thumb + "[/img][/url] [url]" + page + "[/url]";
      }
   }
}
