-- Stand-in for the fax server's database: the tables the plug-in's Database reads and the
-- stand-in web service (stubs/FaxServer) writes.
CREATE TABLE users (
    user_id     bigserial PRIMARY KEY,
    username    text NOT NULL UNIQUE,
    password    text NOT NULL,
    sender_name text NOT NULL DEFAULT '',
    company     text NOT NULL DEFAULT '',
    email       text NOT NULL DEFAULT ''
);
CREATE TABLE address_book (
    address_id   bigserial PRIMARY KEY,
    user_id      bigint NOT NULL REFERENCES users,
    display_name text NOT NULL,
    company_name text NOT NULL DEFAULT '',
    fax_no       text NOT NULL,
    is_raw       boolean NOT NULL DEFAULT false
);
CREATE TABLE messages (
    message_id   bigserial PRIMARY KEY,
    user_id      bigint NOT NULL REFERENCES users,
    message_no   bigint NOT NULL DEFAULT 0,
    subject      text NOT NULL DEFAULT '',
    note         text NOT NULL DEFAULT '',
    sender       text NOT NULL DEFAULT '',
    billing_code text NOT NULL DEFAULT '',
    priority     integer NOT NULL DEFAULT 50,
    page_count   smallint NOT NULL DEFAULT 0,
    status       text NOT NULL DEFAULT 'Queued',
    created      timestamp NOT NULL DEFAULT now(),
    document     bytea
);
CREATE TABLE recipients (
    recipient_id bigserial PRIMARY KEY,
    message_id   bigint NOT NULL REFERENCES messages,
    name         text NOT NULL DEFAULT '',
    company      text NOT NULL DEFAULT '',
    fax_no       text NOT NULL
);
-- The Exchange server's contacts, answered by the stand-in's Exchange address book request.
CREATE TABLE contacts (
    contact_id   bigserial PRIMARY KEY,
    display_name text NOT NULL,
    company_name text NOT NULL DEFAULT '',
    business_fax text
);
