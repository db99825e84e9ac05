-- Rows of the fax server stand-in's database for the example run and the tests.
INSERT INTO users (username, password, sender_name, company, email) VALUES
  ('alice', 'secret', 'Alice Archer', 'Archer Ltd', 'alice@example.com'),
  ('bob', 'hunter2', 'Bob Baker', 'Baker Inc', 'bob@example.com');
INSERT INTO address_book (user_id, display_name, company_name, fax_no, is_raw) VALUES
  (1, 'Carol Clerk', 'Clerk and Co', '5550101', false),
  (1, 'Dan Dealer', 'Dealer Partners', '5550202', false),
  (2, 'Erin East', 'East GmbH', '5550303', true);
INSERT INTO messages (user_id, message_no, subject, sender, page_count, status, created, document) VALUES
  (1, 9001, 'Quarterly report', 'Alice Archer', 1, 'Sent', '2026-12-01 09:30:00', NULL),
  (1, 9002, 'Invoice 77', 'Alice Archer', 1, 'Failed', '2026-12-02 14:00:00', NULL);
INSERT INTO recipients (message_id, name, company, fax_no) VALUES (1, 'Carol Clerk', 'Clerk and Co', '5550101'), (2, 'Dan Dealer', 'Dealer Partners', '5550202');
INSERT INTO contacts (display_name, company_name, business_fax) VALUES
  ('Frank Field', 'Field Corp', '5550404'),
  ('Gina Grant', 'Grant LLC', '5550505'),
  ('No Fax Person', 'Nowhere', NULL);
