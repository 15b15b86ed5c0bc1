<%@ Application Codebehind="Global.asax.cs" Inherits="newwwww.MvcApplication" Language="C#" %>
