/*
 * Names the web menu pages a response can be classified as, and _Analizer.Analize returns one of
 * them. SFWebBackUpSelectedUsersDataProcess starts from unknown and keeps it when the download is
 * empty. The mix of lower-case and upper-case names is used as it stands.
 */
namespace SFAdministrationTool.Web
{
    public enum WebMenuPage
    {
        login,
        usermgmt,
        addressbook,
        addruploaditem,
        sysinfo,
        device,
        network,
        job,
        jobuploaditem,
        langtzone,
        devip,
        devcfg,
        entrance,
        adminpw,
        mailserver,
        ldapserver,
        addressbookserver,
        ftpserver,
        ntpserver,
        backuprestore,
        update,
        upload,
        uploadmodule,
        log,
        RESTRICTEDJOBITEM,
        RESTRICTEDADDRITEM,
        USERPAGE,
        USEREDITPAGE,
        USERRESTRICTION,
        adrsitemedit,
        JOBEDITITEM,
        JOBUPLOAD,
        CONFIRMJOBCOPY,
        REGADDRESSITEM,
        CONFIRMADDRESSCOPY,
        SELECTGROUPADDRESS,
        FTPBROWSE,
        SHBROWSE,
        SHBROWSE2,

        VERSIONS,
        JOBUIBITMAP,
        SHOWSERVERVARIABLE,
        ERRORPAGE,
        UPLOADED,
        


        /// <summary>
        /// Analizables ,but Unknow Page
        /// </summary>
        unknown
    }

}
