CREATE PROCEDURE Proc_UserTable
    @QueryType nvarchar(10), @ID nvarchar(10) = NULL, @Name nvarchar(100) = NULL, @UserName nvarchar(50) = NULL,
    @Password nvarchar(200) = NULL, @UserType nvarchar(20) = NULL, @UserID nvarchar(10) = NULL, @IPAddress nvarchar(50) = NULL
AS
BEGIN
    IF @QueryType = 'Insert'
    BEGIN
        INSERT INTO UserTable (Name, UserName, Password, UserType, UserID, IPAddress)
        VALUES (@Name, @UserName, @Password, @UserType, @UserID, @IPAddress);
        SELECT SCOPE_IDENTITY() AS ID;
    END
    ELSE
    BEGIN
        UPDATE UserTable SET Name = @Name, UserName = @UserName, Password = @Password, UserType = @UserType,
            UserID = @UserID, IPAddress = @IPAddress WHERE ID = @ID;
        SELECT @ID AS ID;
    END
END
GO
CREATE PROCEDURE Proc_tbl_CompanyDetails
    @QueryType nvarchar(10), @ID nvarchar(10) = NULL, @CompanyName nvarchar(200) = NULL, @CompanyRegAddress nvarchar(500) = NULL,
    @CompanyEMailID nvarchar(100) = NULL, @AboutUsLongDesc nvarchar(max) = NULL, @AboutUsShortDesc nvarchar(1000) = NULL,
    @WhyChooseUSShort nvarchar(1000) = NULL, @WhyChooseUSLong nvarchar(max) = NULL, @ContactNo nvarchar(50) = NULL,
    @TwitterID nvarchar(100) = NULL, @FacebookID nvarchar(100) = NULL, @LinkedInID nvarchar(100) = NULL,
    @InstagramID nvarchar(100) = NULL, @HeaderLogo nvarchar(300) = NULL, @FooterLogo nvarchar(300) = NULL,
    @CompanyCorpAddress nvarchar(500) = NULL, @UserID nvarchar(10) = NULL, @IPAddress nvarchar(50) = NULL,
    @DeliveryCharges nvarchar(50) = NULL, @DeliveryDays nvarchar(50) = NULL
AS
BEGIN
    IF @QueryType = 'Insert'
    BEGIN
        INSERT INTO tbl_CompanyDetails (CompanyName, CompanyRegAddress, CompanyCorpAddress, CompanyEMailID, ContactNo,
            AboutUsShortDesc, AboutUsLongDesc, WhyChooseUSShort, WhyChooseUSLong, TwitterID, FacebookID, LinkedInID,
            InstagramID, HeaderLogo, FooterLogo, DeliveryCharges, DeliveryDays, UserID, IPAddress)
        VALUES (@CompanyName, @CompanyRegAddress, @CompanyCorpAddress, @CompanyEMailID, @ContactNo,
            @AboutUsShortDesc, @AboutUsLongDesc, @WhyChooseUSShort, @WhyChooseUSLong, @TwitterID, @FacebookID, @LinkedInID,
            @InstagramID, @HeaderLogo, @FooterLogo, @DeliveryCharges, @DeliveryDays, @UserID, @IPAddress);
        SELECT SCOPE_IDENTITY() AS ID;
    END
    ELSE
    BEGIN
        UPDATE tbl_CompanyDetails SET CompanyName = @CompanyName, CompanyRegAddress = @CompanyRegAddress,
            CompanyCorpAddress = @CompanyCorpAddress, CompanyEMailID = @CompanyEMailID, ContactNo = @ContactNo,
            AboutUsShortDesc = @AboutUsShortDesc, AboutUsLongDesc = @AboutUsLongDesc, WhyChooseUSShort = @WhyChooseUSShort,
            WhyChooseUSLong = @WhyChooseUSLong, TwitterID = @TwitterID, FacebookID = @FacebookID, LinkedInID = @LinkedInID,
            InstagramID = @InstagramID, HeaderLogo = @HeaderLogo, FooterLogo = @FooterLogo, DeliveryCharges = @DeliveryCharges,
            DeliveryDays = @DeliveryDays, UserID = @UserID, IPAddress = @IPAddress
        WHERE ID = @ID;
        SELECT @ID AS ID;
    END
END
GO
CREATE PROCEDURE Proc_tbl_EventsMaster
    @QueryType nvarchar(10), @EventID nvarchar(10) = NULL, @EventName nvarchar(200) = NULL, @EventDetails nvarchar(max) = NULL,
    @EventDate date = NULL, @EventShortDetails nvarchar(500) = NULL, @EventImage nvarchar(300) = NULL,
    @UserID nvarchar(10) = NULL, @IPAddress nvarchar(50) = NULL
AS
BEGIN
    IF @QueryType = 'Insert'
    BEGIN
        INSERT INTO tbl_EventsMaster (EventName, EventShortDetails, EventDetails, EventDate, EventImage, UserID, IPAddress)
        VALUES (@EventName, @EventShortDetails, @EventDetails, @EventDate, @EventImage, @UserID, @IPAddress);
        SELECT SCOPE_IDENTITY() AS EventID;
    END
    ELSE
    BEGIN
        UPDATE tbl_EventsMaster SET EventName = @EventName, EventShortDetails = @EventShortDetails, EventDetails = @EventDetails,
            EventDate = @EventDate, EventImage = @EventImage, UserID = @UserID, IPAddress = @IPAddress
        WHERE EventID = @EventID;
        SELECT @EventID AS EventID;
    END
END
GO
CREATE PROCEDURE proc_tbl_ReceiptEntry
    @QueryType nvarchar(10), @ReceiptNoID int, @ReceiptTypeID int, @ReceiptNumber bigint, @Name nvarchar(200), @ReceivedDate date, @Amount decimal(18,2), @RecieverName nvarchar(100), @IsDeleted char(1), @EntryDateTime datetime, @PoojaDate date = NULL, @MobileNo nvarchar(20), @Address nvarchar(500), @PoojaDateTo date = NULL, @EMailID nvarchar(100), @YearID int, @ipAddress nvarchar(50), @Remarks nvarchar(500), @PayMode nvarchar(50), @Whenn nvarchar(20),
    @TransactionID nvarchar(100) = NULL
AS
BEGIN
    IF @QueryType = 'Insert'
        INSERT INTO RecieptEntry (ReceiptNoID, ReceiptTypeID, ReceiptNumber, Name, ReceivedDate, Amount, RecieverName, IsDeleted, EntryDateTime, PoojaDate, MobileNo, Address, PoojaDateTo, EMailID, YearID, ipAddress, Remarks, PayMode, Whenn, TransactionID)
        VALUES (@ReceiptNoID, @ReceiptTypeID, @ReceiptNumber, @Name, @ReceivedDate, @Amount, @RecieverName, @IsDeleted, @EntryDateTime, @PoojaDate, @MobileNo, @Address, @PoojaDateTo, @EMailID, @YearID, @ipAddress, @Remarks, @PayMode, @Whenn, @TransactionID);
END
GO
CREATE PROCEDURE Proc_RecieptEntry
    @QueryType nvarchar(10), @ReceiptNoID int, @ReceiptTypeID int, @ReceiptNumber bigint, @Name nvarchar(200), @ReceivedDate date, @Amount decimal(18,2), @RecieverName nvarchar(100), @IsDeleted char(1), @EntryDateTime datetime, @PoojaDate date = NULL, @MobileNo nvarchar(20), @Address nvarchar(500), @PoojaDateTo date = NULL, @EMailID nvarchar(100), @YearID int, @ipAddress nvarchar(50), @Remarks nvarchar(500), @PayMode nvarchar(50), @Whenn nvarchar(20)
AS
BEGIN
    IF @QueryType = 'Insert'
    BEGIN
        INSERT INTO RecieptEntryTemp (ReceiptNoID, ReceiptTypeID, ReceiptNumber, Name, ReceivedDate, Amount, RecieverName, IsDeleted, EntryDateTime, PoojaDate, MobileNo, Address, PoojaDateTo, EMailID, YearID, ipAddress, Remarks, PayMode, Whenn)
        VALUES (@ReceiptNoID, @ReceiptTypeID, @ReceiptNumber, @Name, @ReceivedDate, @Amount, @RecieverName, @IsDeleted, @EntryDateTime, @PoojaDate, @MobileNo, @Address, @PoojaDateTo, @EMailID, @YearID, @ipAddress, @Remarks, @PayMode, @Whenn);
        SELECT SCOPE_IDENTITY() AS AutoGenerateID;
    END
END
GO
CREATE PROCEDURE getRecieptEntryDetails @RecieptID int
AS
SELECT DateOf, ImageNeeded, Price, YearID FROM ReceiptMaster WHERE RecieptID = @RecieptID;
GO
CREATE PROCEDURE spGetDashboardData
AS
SELECT m.RecieptType, COUNT(e.ReceiptNoID) AS Receipts, ISNULL(SUM(e.Amount), 0) AS Amount
FROM ReceiptMaster m LEFT JOIN RecieptEntry e ON e.ReceiptTypeID = m.RecieptID AND e.IsDeleted <> 'y'
WHERE m.ShowOnDashboard = 'y' AND m.isDeleted <> 'y'
GROUP BY m.RecieptType;
GO
CREATE PROCEDURE spGetOnlineReciept
AS
SELECT e.ReceiptNoID, e.ReceiptNumber, m.RecieptType, e.Name, e.Amount, e.TransactionID, e.ReceivedDate
FROM RecieptEntry e INNER JOIN ReceiptMaster m ON m.RecieptID = e.ReceiptTypeID
WHERE e.RecieverName = 'Online'
ORDER BY e.ReceiptNoID DESC;
GO
CREATE PROCEDURE spGetContactUs
AS
SELECT ID, ContactName, ContactMailID, ContactMessage FROM ContactUs WHERE Status <> 'Read' ORDER BY ID;
GO
CREATE PROCEDURE spGetRecieptDetails
AS
SELECT ReceiptMaster.RecieptID, ReceiptMaster.RecieptType, ReceiptMaster.StartingNo, YearMaster.Year, ReceiptMaster.Price,
    ReceiptMaster.DateOf, ReceiptMaster.ImageNeeded, ReceiptMaster.ShowOnline, ReceiptMaster.ShowOnDashboard
FROM ReceiptMaster INNER JOIN YearMaster ON ReceiptMaster.YearID = YearMaster.ID
WHERE ReceiptMaster.isDeleted <> 'y';
GO
