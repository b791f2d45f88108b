<%@ Application Codebehind="Global.asax.cs" Inherits="WebAppDp.MvcApplication" Language="C#" %>
