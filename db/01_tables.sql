-- The ReceiptWork database, as SQL Server takes it.
CREATE TABLE UserTable (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(100),
    UserName nvarchar(50),
    Password nvarchar(200),
    UserType nvarchar(20),
    UserID int,
    IPAddress nvarchar(50)
);
CREATE TABLE ContactUs (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ContactName nvarchar(100),
    ContactMailID nvarchar(100),
    ContactMessage nvarchar(2000),
    Status nvarchar(20) NOT NULL DEFAULT 'Unread'
);
CREATE TABLE YearMaster (
    ID int PRIMARY KEY,
    StartYear int,
    EndYear int,
    Year nvarchar(20)
);
CREATE TABLE ReceiptMaster (
    RecieptID int PRIMARY KEY,
    RecieptType nvarchar(200),
    StartingNo bigint,
    FooterText nvarchar(500),
    YearID int,
    DateOf char(1),
    isDeleted char(1),
    Price decimal(18,2),
    ImageNeeded char(1),
    ShowOnline char(1),
    ShowOnDashboard char(1)
);
CREATE TABLE RecieptEntry (
    ReceiptNoID int,
    ReceiptTypeID int,
    ReceiptNumber bigint,
    Name nvarchar(200),
    ReceivedDate date,
    Amount decimal(18,2),
    RecieverName nvarchar(100),
    IsDeleted char(1),
    EntryDateTime datetime,
    PoojaDate date,
    MobileNo nvarchar(20),
    Address nvarchar(500),
    PoojaDateTo date,
    EMailID nvarchar(100),
    YearID int,
    ipAddress nvarchar(50),
    Remarks nvarchar(500),
    PayMode nvarchar(50),
    Whenn nvarchar(20),
    TransactionID nvarchar(100),
    TStatus nvarchar(20),
    items nvarchar(1000),
    UpdatedBy int,
    DelAdminID int
);
CREATE TABLE RecieptEntryTemp (
    AutoGenerateID int IDENTITY(1,1) PRIMARY KEY,
    ReceiptNoID int,
    ReceiptTypeID int,
    ReceiptNumber bigint,
    Name nvarchar(200),
    ReceivedDate date,
    Amount decimal(18,2),
    RecieverName nvarchar(100),
    IsDeleted char(1),
    EntryDateTime datetime,
    PoojaDate date,
    MobileNo nvarchar(20),
    Address nvarchar(500),
    PoojaDateTo date,
    EMailID nvarchar(100),
    YearID int,
    ipAddress nvarchar(50),
    Remarks nvarchar(500),
    PayMode nvarchar(50),
    Whenn nvarchar(20)
);
CREATE TABLE RecieptImages (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ReceiptNoID int,
    ReceiptNumber bigint,
    ImageID nvarchar(100),
    ImageURL nvarchar(300),
    ImageDetails nvarchar(300)
);
CREATE TABLE tbl_CompanyDetails (
    ID int IDENTITY(1,1) PRIMARY KEY,
    CompanyName nvarchar(200),
    CompanyRegAddress nvarchar(500),
    CompanyCorpAddress nvarchar(500),
    CompanyEMailID nvarchar(100),
    ContactNo nvarchar(50),
    AboutUsShortDesc nvarchar(1000),
    AboutUsLongDesc nvarchar(max),
    WhyChooseUSShort nvarchar(1000),
    WhyChooseUSLong nvarchar(max),
    TwitterID nvarchar(100),
    FacebookID nvarchar(100),
    LinkedInID nvarchar(100),
    InstagramID nvarchar(100),
    HeaderLogo nvarchar(300),
    FooterLogo nvarchar(300),
    DeliveryCharges nvarchar(50),
    DeliveryDays nvarchar(50),
    UserID int,
    IPAddress nvarchar(50)
);
CREATE TABLE tbl_EventsMaster (
    EventID int IDENTITY(1,1) PRIMARY KEY,
    EventName nvarchar(200),
    EventShortDetails nvarchar(500),
    EventDetails nvarchar(max),
    EventDate date,
    EventImage nvarchar(300),
    UserID int,
    IPAddress nvarchar(50)
);
CREATE TABLE tbl_EventImages (
    SrNo int IDENTITY(1,1) PRIMARY KEY,
    EventID int,
    ImageName nvarchar(300),
    ImgName AS (ImageName)
);
CREATE TABLE tbl_UploadImages (
    SrNo int IDENTITY(1,1) PRIMARY KEY,
    ImgName nvarchar(300)
);
CREATE TABLE EmpMaster (EmpCode int PRIMARY KEY, EmpName nvarchar(100));
CREATE TABLE MailMaster (Code int PRIMARY KEY, EmailID nvarchar(100));
CREATE TABLE LeaveMaster (Code int PRIMARY KEY, Leave nvarchar(100));
CREATE TABLE WorkMaster (Code int PRIMARY KEY, Workname nvarchar(100));
CREATE TABLE ItemGroup (GroupName nvarchar(100));
CREATE TABLE ItemMaster (
    ItemName nvarchar(100),
    GroupName nvarchar(100),
    Content nvarchar(200),
    bf nvarchar(10),
    lu nvarchar(10),
    di nvarchar(10),
    dys nvarchar(10)
);
CREATE TABLE Patient (patID int PRIMARY KEY, Name nvarchar(100));
CREATE TABLE Visit (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Pat_Id int,
    date date,
    amount decimal(18,2),
    xray decimal(18,2),
    other decimal(18,2),
    docid int,
    tfees decimal(18,2)
);
CREATE TABLE patreg (opdno int, opddate date, docid int);
